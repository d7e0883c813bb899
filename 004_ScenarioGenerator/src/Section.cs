/*
 * Base node of a tree of input sections. read_input parses the raw "KEY=VALUE;" text into
 * KeyList_, which keeps order, and KeyMap_, which supports lookup by key. type() reports the
 * section's kind from a Variable's Type_ or from known keys. Virtual hooks return placeholders
 * unless a subclass overrides them: view, build_contents, build_json, ScenID/ScenName and
 * nameDuplicateCheck. Child sections sit in SectionList_, and editor_build walks them depth first.
 * The nested attributes tag properties so that GetContents can write them back out as upper-cased
 * "NAME=VALUE;" pieces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Reflection;

namespace ScenarioGenerator
{
    public class Section : IView, IClassify, IBuildContents, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { var temp = PropertyChanged; if (temp != null) { temp(this, new PropertyChangedEventArgs(propertyName)); } }
        protected string name_;
        protected bool isSelected_;
        /// <summary>
        /// These cache the RelayCommand wrappers that the AddSectionCommand and
        /// DeleteSectionCommand getters build on first access.
        /// </summary>
        public RelayCommand _addSectionCommand;
        public RelayCommand _deleteSectionCommand;

        /// <summary>
        /// All collections and the source text start non-null, so read_input, type, editor_build
        /// and SourceText_ work on a fresh instance.
        /// </summary>
        public Section()
        {
            SectionList_ = new ObservableCollection<Section>();
            KeyList_ = new ObservableCollection<InputKeyValue>();
            KeyMap_ = new Dictionary<string, InputKeyValue>();
            description_ = "No discription";
            sourceText_ = "";
            AddSectionCommand_ = new AddSectionCommand(this);
            DeleteSectionCommand_ = new DeleteSectionCommand(this);
            Visibility_ = true;
            CountVisiblility_ = false;
        }
        public string Name_
        {
            get
            {
                return name_;
            }
            set
            {
                if (name_ != value)
                {
                    name_ = value;
                    RaisePropertyChanged("Name_");
                }
            }
        }
        public bool IsSelected_
        {
            get
            {
                return isSelected_;
            }
            set
            {
                if (isSelected_ != value)
                {
                    isSelected_ = value;
                    RaisePropertyChanged("IsSelected_");
                }
            }
        }

        public Section Parent_ { get; set; }

        public bool IsViewLoaded_ { get; set; }

        public bool Visibility_ { get; set; }

        public bool CountVisiblility_ { get; set; }


        public BitmapImage Image_ { get; set; }

        public Control View_ { get; set; }

        public virtual void setParent(Section section)
        {
            Parent_ = section;
        }


        /// <summary>
        /// The base version returns false for every name, meaning no duplicate is found.
        /// </summary>
        public virtual bool nameDuplicateCheck(string name)
        {
            return false;
        }

        /// <summary>
        /// These are placeholder identifiers. ScenID_ and ScenName_ show them unless a subclass
        /// overrides the methods.
        /// </summary>
        public virtual string ScenID()
        {
            return "implement_id";
        }
        public virtual string ScenName()
        {
            return "implement_name";
        }

        /// <summary>
        /// Each read calls ScenID() again. The setter ignores the assigned value and only raises a
        /// notification, so assigning anything simply makes bindings read the id again.
        /// </summary>
        public string ScenID_
        {
            get
            {
                return ScenID();
            }
            set
            {               
                RaisePropertyChanged("ScenID_");
            }
        }
        public string ScenName_
        {
            get
            {
                return ScenName();
            }
            set
            {
                RaisePropertyChanged("ScenName_");
            }
        }

        public AddSectionCommand AddSectionCommand_ { get; set; }
        /// <summary>
        /// The wrapper is created once and then reused. It reads AddSectionCommand_ at each Execute
        /// or CanExecute call, so replacing AddSectionCommand_ later still takes effect through the
        /// same wrapper.
        /// </summary>
        public ICommand AddSectionCommand
        {
            get
            {
                if (_addSectionCommand== null)
                {
                    _addSectionCommand = new RelayCommand(param =>
                        this.AddSectionCommand_.Execute(param), 
                        param=> this.AddSectionCommand_.CanExecute(param));                  
                }
                return _addSectionCommand;
            }
        }

        public DeleteSectionCommand DeleteSectionCommand_ { get; set; }
        /// <summary>
        /// This works the same lazy, late-binding way as AddSectionCommand, forwarding to
        /// DeleteSectionCommand_.
        /// </summary>
        public ICommand DeleteSectionCommand
        {
            get
            {
                if (_deleteSectionCommand == null)
                {
                    _deleteSectionCommand = new RelayCommand(param =>
                        this.DeleteSectionCommand_.Execute(param),
                        param => this.DeleteSectionCommand_.CanExecute(param));
                }
                return _deleteSectionCommand;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<Section> SectionList_
        {
            get
            {
                return sectionList_;
            }
            set
            {
                if (sectionList_ != value)
                {
                    sectionList_ = value;
                    RaisePropertyChanged("SectionList_");
                }               
            }
        }

        #region properties
        protected ObservableCollection<Section> sectionList_;
        public RelayCommand AddScenarioCommand { get; set; }



        private string sectionName_;
        [System.ComponentModel.DisplayName("SectionName")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string SectionName_
        {
            get
            {
                return sectionName_;
            }
            set
            {
                if (sectionName_ != value)
                {
                    sectionName_ = value;
                    RaisePropertyChanged("SectionName_");
                }
            }
        }

        /// <summary>
        /// The stored text keeps its semicolons. Only the getter turns them into line breaks.
        /// </summary>
        protected string sourceText_;        
        /// <summary>
        /// Raw Inputs(full of section)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string SourceText_ { 
            get 
            { 
                // The conversion happens on every read. For example, a stored "A=1;B=2;" reads
                // back as "A=1\r\nB=2\r\n".
                return sourceText_.Replace(";", "\r\n"); 
            } 
            set
            {
                if (sourceText_ != value)
                {
                    sourceText_ = value;
                    RaisePropertyChanged("SourceText_");
                }
            }
        }

        protected string description_;
        /// <summary>
        /// 설명
        /// </summary>
        [System.ComponentModel.DisplayName("Description")]
        [System.ComponentModel.Category("Common")]
        public string Description_
        {
            get
            {
                return description_;
            }
            set
            {
                if (description_ != value)
                {
                    description_ = value;
                    RaisePropertyChanged("Description_");
                }
            }
        }

        protected int childCount_;

        /// <summary>
        /// 하위 섹션 수
        /// </summary>
        public int ChildCount_
        {
            get
            {
                return childCount_;
            }
            set
            {
                if (childCount_ != value)
                {
                    childCount_ = value;
                    RaisePropertyChanged("ChildCount_");
                }
            }
        }
        #endregion




        /// <summary>
        /// Key - Value Map
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<InputKeyValue> KeyList_ { get; set; }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, InputKeyValue> KeyMap_ { get; set; }

        /// <summary>
        /// A Variable reports its Type_ in upper case. Any other section returns the value of the
        /// first key in KeyList_ order that matches one of the four names, ignoring case. For
        /// example, an entry calc_type=mc gives "MC". With no match the result is "UNKNOWN".
        /// </summary>
        public string type()
        {
            string type = "UNKNOWN";
            var variable = this as Variable;
            if (variable != null)
            {
                return variable.Type_.ToString().ToUpper();
            }

            foreach (var keyValue in KeyList_)
            {
                if (keyValue.KeyName_.ToUpper() == "MODEL_TYPE" || keyValue.KeyName_.ToUpper() == "CALC_TYPE" || 
                    keyValue.KeyName_.ToUpper() == "VAR_TYPE" || keyValue.KeyName_.ToUpper() == "CALIBRATION_TOOL_TYPE")
                {
                    return keyValue.Value_.ToUpper();
                }
            }
            return type;
        }

        public virtual void read_input(string section_content)
        {
            // The raw text is stored first, and the old entries are then cleared, so a second call
            // replaces the earlier entries instead of appending to them.
            SourceText_ = section_content;

            KeyList_.Clear();
            KeyMap_.Clear();

            char elementsplitter = ';';
            char keyvaluesplitter = '=';

            // For example, "MODEL_TYPE=HW;CALC_TYPE=MC;" splits into "MODEL_TYPE=HW",
            // "CALC_TYPE=MC" and "". The first two become entries, and the final empty piece ends
            // the loop.
            var lines = section_content.Split(elementsplitter);
            foreach (var element in lines)
            {
                // The loop stops at the first empty element, so anything after ";;" is never
                // parsed. Keys and values are not trimmed.
                if (element == "")
                    break;

                var keyvalues = element.Split(keyvaluesplitter);
                var keyvalue = new InputKeyValue();

                keyvalue.KeyName_ = keyvalues[0];
                // An element without '=' throws IndexOutOfRangeException here. A value that holds
                // a second '=' is cut off at that '='.
                keyvalue.Value_ = keyvalues[1];
                KeyList_.Add(keyvalue);
                // A repeated key throws ArgumentException from Dictionary.Add. By then the
                // duplicate has already been added to KeyList_.
                KeyMap_.Add(keyvalue.KeyName_, keyvalue);
            }
        }

        /// <summary>
        /// This is the fallback view for sections that do not override view().
        /// </summary>
        public virtual Control view()
        {
            return new UnKnownSectionView();
        }

        [AttributeUsage(AttributeTargets.Property)]
        public class OutputArgumentAttribute : Attribute
        {
            public OutputArgumentAttribute(string name)
            {
                Name_ = name;
            }

            public string Name_ { get; set; }
        }

        [AttributeUsage(AttributeTargets.Property)]
        public class InputArgumentAttribute : Attribute
        {
            /// <summary>
            /// UseRadio_ defaults to false when only the name is given.
            /// </summary>
            public InputArgumentAttribute(string name, bool useRadio = false)
            {
                Name_ = name;
                UseRadio_ = useRadio;
            }
            public string Name_ { get; set; }
            public bool UseRadio_ { get; set; }
        }
        [AttributeUsage(AttributeTargets.Property)]
        public class InputAttribute : Attribute
        {
            public InputAttribute(InputKeyValue._Type keyType, Type valueType, string propertyName="")
            {      
                KeyType_ = keyType;
                ValueType_ = valueType;
                PropertyName_ = propertyName;
            }

            public InputKeyValue._Type KeyType_ { get; set; }
            public Type ValueType_ { get; set; }
            public string PropertyName_ { get; set; }

            /// <summary>
            /// The key is the property's own name unless PropertyName_ is non-empty. A DateTime is
            /// written as yyyyMMdd, and any other value through string concatenation, so null
            /// becomes empty. The whole piece, value included, is upper-cased. For example, a
            /// property Rate holding 0.05 gives "RATE=0.05;".
            /// </summary>
            public string GetContents(object o, PropertyInfo propertyInfo)            
            {
                string contents = propertyInfo.Name;

                if(PropertyName_ != "")
                {
                    contents = PropertyName_;
                }

                contents += "=";
                if(propertyInfo.PropertyType == typeof(DateTime))
                {
                    DateTime dateTime = (DateTime)propertyInfo.GetValue(o);
                    contents += dateTime.ToString("yyyyMMdd");
                }
                else
                {
                    contents += propertyInfo.GetValue(o);
                }
        
                contents += ";";
                return contents.ToUpper();
            }

            public void SetPropertyValue(object o, string value, PropertyInfo propertyInfo)
            {
            }
        }

        [AttributeUsage(AttributeTargets.Property)]
        public class EditorInputAttribute : Attribute
        {
            public EditorInputAttribute( InputKeyValue._Type keyType, string propertyName = "")
            {
                KeyType_ = keyType;
                PropertyName_ = propertyName;
            }

            public InputKeyValue._Type KeyType_ { get; set; }
            public Type ValueType_ { get; set; }
            public string PropertyName_ { get; set; }

            /// <summary>
            /// This works like InputAttribute.GetContents but has no DateTime case, so a date is
            /// written in its default ToString form. The constructor never sets ValueType_.
            /// </summary>
            public string GetContents(object o, PropertyInfo propertyInfo)
            {
                string contents = propertyInfo.Name;

                if (PropertyName_ != "")
                {
                    contents = PropertyName_;
                }

                contents += "=";
                contents += propertyInfo.GetValue(o);

                contents += ";";
                return contents.ToUpper();
            }
        }

        /// <summary>
        /// The base version records a "Not Implemented" error in buildError and returns the same
        /// text.
        /// </summary>
        public virtual string build_contents(BuildError buildError)
        {
            buildError.Errs_.Add(new BuildError.Error("Not Implemented"));
            return "Not Implemented";
        }

        /// <summary>
        /// It reads every public property of T from this instance, so the instance must be a T or
        /// derive from it, otherwise GetValue throws. Values that implement IBuildContents are
        /// built in reflection order and joined. Null values and other types are skipped.
        /// </summary>
        public string test<T>(BuildError buildError)
        {
            var properties = typeof(T).GetProperties();
            StringBuilder sb = new StringBuilder();
            foreach (var property in properties)
            {
                object classType = property.GetValue(this);

                var buildContents = classType as IBuildContents;
                if (buildContents != null)
                {
                    sb.Append(buildContents.build_contents(buildError));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The base version adds nothing of its own. It only recurses into each child, depth first.
        /// </summary>
        public virtual void editor_build()
        {
            foreach(Section section in SectionList_)
            {
                section.editor_build();
            }
        }

        public virtual void build_new_model()
        {
            
        }

        public virtual void default_value_build()
        {
            
        }

        /// <summary>
        /// The base version returns an empty JSON object.
        /// </summary>
        public virtual Newtonsoft.Json.Linq.JObject build_json()
        {
            return new Newtonsoft.Json.Linq.JObject();
        }		

		/// <summary>
		/// KeyList_ and KeyMap_ are shared, not cloned, so a later read_input on either section
		/// clears both. SourceText_ is copied through the getter, so the semicolons arrive as line
		/// breaks.
		/// </summary>
		public void copy(Section section)
        {
            KeyList_ = section.KeyList_;
            KeyMap_ = section.KeyMap_;
            SourceText_ = section.SourceText_;
        }

        /// <summary>
        /// This only removes the child from the list. ChildCount_ and the child's Parent_ stay as
        /// they are.
        /// </summary>
        public void remove_section(Section section)
        {
            SectionList_.Remove(section);
        }
    }

}
