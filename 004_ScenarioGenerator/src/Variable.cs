/*
 * Defines the abstract variable section used in scenarios and the shock definitions attached to
 * it. Each variable keeps two observable shock lists, default and user-defined; their combined
 * contents drive ShockNum_, total_shock_list and the upper-case name list that shocks use to keep
 * their names unique. A subclass constructor calls base_shock_initialize to create the four
 * predefined shocks that get_shock returns. The nested Shock type notifies bindings of changes
 * and, once AssociatedVariable_ is set, re-applies itself through do_shock whenever its type or
 * value changes. ArrayVariable is the concrete case, and its ArrayShock writes one SHOCK_DEF line
 * per shock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    /// <summary>
    /// Subclasses supply base_shock_initialize and setMarketData. ScenID and ScenName are forwarded
    /// to Parent_, and Name_ validation requires Parent_ to be a VariablesSection.
    /// </summary>
    public abstract class Variable : Section, ISetMarketData, System.ComponentModel.IDataErrorInfo
    {
        #region Members

        #endregion

        #region Constructors
        /// <summary>
        /// Both lists are created in the base constructor, so they already exist when a subclass
        /// constructor calls base_shock_initialize. ShockNum_, total_shock_list and
        /// exist_names_upper read them directly, so they must stay non-null.
        /// </summary>
        public Variable()
        {
            ShockDefList_ = new ObservableCollection<Shock>();
            DefaultShockDefList_ = new ObservableCollection<Shock>();
        }

        #endregion

        #region Properties - Member Variables(Private/Protected)

        ObservableCollection<Shock> defaultShockDefList_;
        ObservableCollection<Shock> shockDefList_;
        #endregion

        #region Properties - Member Variables(Public)
        public _Type Type_
        {
            get;
            set;
        }

        /// <summary>
        /// The four predefined shocks that get_shock returns; they stay null until a subclass's
        /// base_shock_initialize assigns them.
        /// </summary>
        protected Shock AddUp_;
        protected Shock AddDown_;
        protected Shock MulUp_;
        protected Shock MulDown_;

        public Shock SelectedShock_
        {
            get;
            set;
        }

        #endregion

        #region Properties - Integration
        /// <summary>
        /// 사용자에 의해 정의된 main 섹션 표현(개수)
        /// </summary>
        public int ShockNum_
        {
            // Computed on every read from both lists; for example, 0 default shocks and 4 in
            // ShockDefList_ give 4. The setter discards any assigned value.
            get { return defaultShockDefList_.Count + shockDefList_.Count; }
            set { }
        }

        /// <summary>
        /// GUI에서 표시되는 기본 shock 리스트입니다.
        /// </summary>
        public ObservableCollection<Shock> DefaultShockDefList_
        {
            get
            {
                return defaultShockDefList_;
            }
            set
            {
                // Compares references, so assigning the same instance raises nothing. Adds and
                // removes inside the collection are reported by the collection itself, not through
                // this property.
                if (defaultShockDefList_ != value)
                {
                    defaultShockDefList_ = value;
                    RaisePropertyChanged("DefaultShockDefList_");
                }
            }
        }

        /// <summary>
        /// 사용자가 "File>Open" 명령을 사용하여 읽을 수있는 사용자 정의 shock 목록입니다.
        /// </summary>
        public ObservableCollection<Shock> ShockDefList_
        {
            get
            {
                return shockDefList_;
            }
            set
            {
                if (shockDefList_ != value)
                {
                    shockDefList_ = value;
                    RaisePropertyChanged("ShockDefList_");
                }
            }
        }
        #endregion

        #region Properties - Predefined Shock
        /// <summary>
        /// Called from subclass constructors; it must create AddUp_, AddDown_, MulUp_ and MulDown_
        /// and put them into a shock list.
        /// </summary>
        protected abstract void base_shock_initialize();
        #endregion

        #region Command
        public MarketDataLoadCommand MarketDataLoadCommand_
        {
            get;
            set;
        }

        public RelayCommand _marketDataLoadCommand;
        public System.Windows.Input.ICommand MarketDataLoadCommand
        {
            get
            {
                // Created once on first read. Both lambdas read MarketDataLoadCommand_ at call
                // time, so that property must be set before the command is executed or queried.
                if (_marketDataLoadCommand == null)
                    _marketDataLoadCommand = new RelayCommand(param => { this.MarketDataLoadCommand_.Execute(param); }, param => { return this.MarketDataLoadCommand_.CanExecute(param); });
                return _marketDataLoadCommand;
            }
        }
        #endregion

        #region Override Methods

        public override string ScenID()
        {
            // Walks up the Parent_ chain, so Parent_ must be set before this is called.
            return Parent_.ScenID();
        }

        public override string ScenName()
        {
            return Parent_.ScenName();
        }

        public IEnumerable<Shock> total_shock_list()
        {
            // Default shocks come first, then user-defined ones. The sequence is lazy, so it
            // reflects both lists as they are when it is enumerated.
            return defaultShockDefList_.Concat(shockDefList_);
        }

        public override string ToString()
        {
            return Name_;
        }
        #endregion

        #region Methods
        public Shock get_shock(VariableShock._ShockTemplateType type)
        {
            // Any value other than the four listed falls back to AddUp_.
            switch (type)
            {
                case VariableShock._ShockTemplateType.AddUp:
                    return AddUp_;
                case VariableShock._ShockTemplateType.AddDown:
                    return AddDown_;
                case VariableShock._ShockTemplateType.MulUp:
                    return MulUp_;
                case VariableShock._ShockTemplateType.MulDown:
                    return MulDown_;
                default:
                    return AddUp_;
            }
        }

        public abstract void setMarketData(Object data);

        public List<string> exist_names_upper()
        {
            // Names are upper-cased for case-insensitive comparison, default list first. For
            // example, shocks named "AddUp" and "custom" give ["ADDUP", "CUSTOM"].
            List<string> ret = defaultShockDefList_.Select(a => a.Name_.ToUpper()).ToList();
            List<string> ret2 = shockDefList_.Select(a => a.Name_.ToUpper()).ToList();
            ret.AddRange(ret2);
            return ret;
        }

        #endregion

        #region IDataErrorInfo

        //IDataErrorInfo:  This interface is used to implement custom validation
        public string Error
        {
            // No object-level error is reported; validation is per property through the indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                string result = null;

                // Only Name_ is validated; every other column reports no error (null).
                if (columnName == "Name_")
                {
                    // The variable itself is excluded so its own name is not counted as a
                    // duplicate. Contains uses exact, case-sensitive comparison, so "Rate" and
                    // "RATE" do not clash.
                    var names = ((VariablesSection)Parent_).get_variables().Where(v => v != this).Select(v => v.Name_);
                    if (string.IsNullOrEmpty(Name_))
                        result = "Please enter a Name";
                    else if (names.Contains(Name_))
                        result = "Name is duplicated.";

                }

                return result;
            }
        }

        #endregion

        public enum _Type { Value = 0, YieldCurve = 1, VolCurve = 2 }

        #region Inner Classes

        /// <summary>
        /// Base for a variable's shock definitions. Name_, CalcType_, Value_ and Image_ raise
        /// PropertyChanged, and changes to CalcType_ or Value_ call do_shock once
        /// AssociatedVariable_ is set.
        /// </summary>
        public abstract class Shock : System.ComponentModel.INotifyPropertyChanged
        {
            #region PropertyChanged

            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Lock-free subscribe: the combined delegate is stored only if the field still
                    // holds the value read; otherwise the loop retries with the newer value, so
                    // concurrent subscriptions are not lost.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler comparand;
                    do
                    {
                        comparand = handler;
                        System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(comparand, value);
                        handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChanged, value2, comparand);
                    }
                    while (handler != comparand);
                }
                remove
                {
                    // Same compare-and-retry loop as add, removing the handler instead of
                    // combining it.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler comparand;
                    do
                    {
                        comparand = handler;
                        System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(comparand, value);
                        handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChanged, value2, comparand);
                    }
                    while (handler != comparand);
                }
            }

            protected void RaisePropertyChanged(string propertyName)
            {
                // Copying to a local means a handler removed on another thread cannot turn the
                // field null between the check and the call.
                var eve = this.propertyChanged;
                if (eve != null)
                {
                    eve(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

            #region Constructors
            public Shock()
            {
                // calcType_ is written directly, so no notification or do_shock runs during
                // construction; the addition icon matches the initial Add type.
                calcType_ = _CalcType.Add;
                Image_ = AddImage_;
            }

            #endregion
            #region Inner Types

            public enum _BuiltIn { BuiltIn = 0, Custom = 1 }
            public enum _CalcType { Add = 0, Multiple = 1, UserValue = 2 }
            public enum _Category { UpShock = 0, DownShock = 1 }

            #endregion

            #region Properties - Member Variables(Private/Protected)

            private string name_;
            private _CalcType calcType_;

            /// <summary>
            /// Looked up once when the Shock type is first used, so Application.Current must exist
            /// by then. A missing resource leaves the icon null.
            /// </summary>
            private static BitmapImage AddImage_ = Application.Current.TryFindResource("addition_shock") as BitmapImage;
            private static BitmapImage MultipleImage_ = Application.Current.TryFindResource("multiplication_shock") as BitmapImage;

            private BitmapImage image_;

            private double value_;

            #endregion

            #region Properties - Member Variables(Public)

            /// <summary>
            /// 이 shock 정의의 파라미터로 사용되는 varible
            /// </summary>
            public Variable AssociatedVariable_
            {
                get;
                set;
            }


            /// <summary>
            /// Shock 정의의 이름
            /// </summary>
            public string Name_
            {
                get
                {
                    return name_;
                }
                set
                {
                    // With an associated variable, the value is upper-cased and passed with the
                    // variable's upper-cased shock names to NameDuplicationCheck.NewName, so the
                    // stored name can differ from the one assigned. That name list includes this
                    // shock's own current name if the shock is already in one of the variable's
                    // lists. Without an associated variable the value is stored unchanged.
                    if (name_ != value)
                    {
                        if (AssociatedVariable_ != null)
                            name_ = NameDuplicationCheck.NewName(AssociatedVariable_.exist_names_upper(), value.ToUpper());
                        else
                            name_ = value;

                        RaisePropertyChanged("Name_");
                    }
                }
            }

            /// <summary>
            /// 이 shock 정의의 연산 방식
            /// </summary>
            public _CalcType CalcType_
            {
                get
                {
                    return calcType_;
                }
                set
                {
                    // Add selects the addition icon, while Multiple and UserValue both select the
                    // multiplication icon. The new type is stored and announced before do_shock
                    // runs, so the shock is applied with the new type.
                    if (calcType_ != value)
                    {
                        // Image_에 할당될 BitmapImage 지정
                        if (value == _CalcType.Add)
                            Image_ = AddImage_;
                        else
                            Image_ = MultipleImage_;

                        calcType_ = value;

                        RaisePropertyChanged("CalcType_");
                        if (AssociatedVariable_ != null)
                            do_shock(AssociatedVariable_);
                    }
                }
            }
            /// <summary>
            /// 각 shock의 연산 방식 image icon
            /// </summary>
            public BitmapImage Image_
            {
                get
                {
                    return image_;
                }
                set
                {
                    if (image_ != value)
                    {
                        image_ = value;
                        RaisePropertyChanged("Image_");
                    }
                }
            }

            /// <summary>
            /// builtin shock 인지 상태값 반환
            /// </summary>
            public bool IsBuiltIn_
            {
                get;
                set;
            }

            /// <summary>
            /// 정의된 shock의 수치
            /// </summary>
            public double Value_
            {
                get
                {
                    return value_;
                }
                set
                {
                    // Exact double comparison: only a different value triggers notification and
                    // do_shock.
                    if (value_ != value)
                    {
                        value_ = value;
                        RaisePropertyChanged("Value_");
                        if (AssociatedVariable_ != null)
                            do_shock(AssociatedVariable_);
                    }
                }
            }
            #endregion

            #region Properties - Predefined Shock
            /// <summary>
            /// Case-sensitive: "ADDUP" matches, but "AddUp" does not.
            /// </summary>
            public static bool CheckBuiltinShock(string name)
            {
                return builtin_shocks.Contains(name);
            }

            private static List<string> builtin_shocks = new List<string> { "ADDUP", "ADDDOWN", "MULTIPLEUP", "MULTIPLEDOWN" };
            #endregion

            #region Methods
            #region build

            /// <summary>
            /// Variable의 각종 Shock들 조건에 따른 string contents 출력
            /// ArrayVariable Shock목록
            /// SHOCK_DEF:ADDUP:Add = 1.0; 
            /// SHOCK_DEF:ADDDOWN:Add = -1.0;
            /// </summary>
            /// <param name="buildError"></param>
            /// <returns></returns>
            public abstract string build_contents(BuildError buildError);
            #endregion

            /// <summary>
            /// Applies this shock to v; CalcType_ and Value_ call it with AssociatedVariable_ after
            /// each change.
            /// </summary>
            public abstract void do_shock(Variable v);
            #endregion
        }
        #endregion
    }

    #region ArrayVariable

    /// <summary>
    /// Concrete variable whose value and shocked value are lists of doubles. Its constructor
    /// creates the four predefined ArrayShocks.
    /// </summary>
    public class ArrayVariable : Variable
    {

        #region Constructors
        public ArrayVariable()
        {
            // Runs after the base constructor, so ShockDefList_ already exists.
            base_shock_initialize();
        }

        #endregion

        #region Properties - Member Variables(Private/Protected)


        #endregion

        #region Properties - Member Variables(Public)
        /// <summary>
        /// Neither list is created by this class; both stay null until assigned.
        /// </summary>
        public List<double> Value_
        {
            get;
            set;
        }

        public List<double> ShockedValue_
        {
            get;
            set;
        }

        #endregion

        #region Command


        #endregion

        #region Properties - Predefined Shock
        protected override void base_shock_initialize()
        {
            // AssociatedVariable_ is assigned last in each initializer, so Name_ is stored as
            // given, and setting CalcType_ and Value_ does not call do_shock. Add equals the
            // default type and changes nothing, while Multiple switches the icon.
            AddUp_ = new ArrayShock() { Name_ = "ADDUP", CalcType_ = Shock._CalcType.Add, Value_ = 1.0, AssociatedVariable_=this };
            AddDown_ = new ArrayShock() { Name_ = "ADDDOWN", CalcType_ = Shock._CalcType.Add, Value_ = -1.0, AssociatedVariable_ = this };

            MulUp_ = new ArrayShock() { Name_ = "MULTIPLEUP", CalcType_ = Shock._CalcType.Multiple, Value_ = 1.1, AssociatedVariable_ = this };
            MulDown_ = new ArrayShock() { Name_ = "MULTIPLEDOWN", CalcType_ = Shock._CalcType.Multiple, Value_ = 0.9, AssociatedVariable_ = this };

            // The predefined shocks go into ShockDefList_, not DefaultShockDefList_. Afterwards
            // ShockNum_ is 4 and exist_names_upper lists ADDUP, ADDDOWN, MULTIPLEUP and
            // MULTIPLEDOWN.
            ShockDefList_.Add(AddUp_);
            ShockDefList_.Add(AddDown_);
            ShockDefList_.Add(MulUp_);
            ShockDefList_.Add(MulDown_);
        }

        #endregion


        #region Override Methods

        #endregion

        #region Methods

        public override void setMarketData(Object data)
        {

        }
        #endregion

        #region Inner Classes

        public class ArrayShock : Shock
        {
            /// <summary>
            /// 출력 예
            /// SHOCK_DEF:ADDUP:Add = 1.0; 
            /// SHOCK_DEF:ADDDOWN:Add = -1.0;
            /// </summary>
            /// <param name="buildError"></param>
            /// <returns></returns>
            public override string build_contents(BuildError buildError)
            {
                // For example, Name_ "ADDUP", CalcType_ Add and Value_ 1.0 give
                // "SHOCK_DEF:ADDUP:Add=1;" with no spaces. The enum prints its member name, and
                // the double uses the current culture's format, so 1.1 may print as "1,1".
                var content = "SHOCK_DEF:" + Name_ + ":" + CalcType_ + "=" + Value_ + ";";

                return content;
            }


            public override void do_shock(Variable v)
            {
            }
        }
        #endregion
    }
    #endregion
}
