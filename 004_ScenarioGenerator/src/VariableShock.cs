/*
 * Keeps the list of variable shocks that make up one VariableShock section: each entry pairs a
 * shock defined on a variable with an on/off flag and a multiplier. Entries come from three
 * places: the view adding them one at a time, editor_build reading SHOCK_VAR keys, or GetShock
 * making one entry per variable from a template type. The list of registered variables is refilled
 * from VariableSection_ on request, so setParent or GetShock must set that section first.
 * build_contents writes a header and name, then one SHOCK_VAR line per entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Text;

namespace ScenarioGenerator
{
    public class VariableShock : Shock
    {
        public VariableShock()
        {
            SectionName_ = "VariableShock";
            UsingShockList_ = new ObservableCollection<UsingVariableShock>();
            RegistedVariableList_ = new ObservableCollection<Variable>();
            this.Image_ = Application.Current.TryFindResource("variableshock_section_icon") as BitmapImage;
        }
        /// <summary>
        /// The grandparent must be a ScenarioInfo; otherwise the as-cast yields null and the
        /// variablesSection() call throws.
        /// </summary>
        public override void setParent(Section section)
        {
            Parent_ = section;
            VariableSection_ = (section.Parent_ as ScenarioInfo).variablesSection();
        }
        public VariablesSection VariableSection_ { get; set; }
        /// <summary>
        /// Rebuilds RegistedVariableList_ as a fresh copy of the variables now in VariableSection_,
        /// so variables added or removed there since the last call show up.
        /// </summary>
        public void initiate_variables()
        {
            RegistedVariableList_.Clear();
            foreach (var v in VariableSection_.get_variables())
            {
                RegistedVariableList_.Add(v);
            }
        }

        /// <summary>
        /// Wraps a Variable.Shock so the grid can show the variable's name and type and the shock's
        /// name, and adds the per-entry Using_ and Multiple_ values.
        /// </summary>
        public class UsingVariableShock
        {
            public Variable.Shock AssociateVariableShock_ { get; set; }
            public string VariableName_
            {
                get { return AssociateVariableShock_.AssociatedVariable_.Name_; }
            }

            public string VariableType_
            {
                get { return AssociateVariableShock_.AssociatedVariable_.Type_.ToString(); }
            }

            public bool Using_ { get; set; }
            public string InternalShockName_
            {
                get { return AssociateVariableShock_.Name_; }
            }
            public string InternalShockType_ { get; set; }
            public double Multiple_ { get; set; }

            public UsingVariableShock(Variable.Shock shock)
            {
                this.AssociateVariableShock_ = shock;
            }

            /// <summary>
            /// Writes one line from the entry's parts, for example a VolCurve variable KOSPI with
            /// shock ADDUP, Using_ true and Multiple_ 1 gives
            /// "SHOCK_VAR:VolCurve:KOSPI:ADDUP:TRUE=1;". The key before '=' has the five
            /// colon-separated parts that editor_build expects.
            /// </summary>
            public string build_contents(BuildError buildError)
            {
                var result = "SHOCK_VAR:"
                    + VariableType_ + ":"
                    + VariableName_ + ":"
                    + InternalShockName_ + ":"
                    + Using_.ToString().ToUpper()
                    + "=" + Multiple_.ToString() + ";";
                return result;
            }
        }

        /// <summary>
        /// The getter reports the list's Count. The setter ignores the assigned value and only
        /// raises a change notification, so bindings re-read Count.
        /// </summary>
        public int UsingShockNum_
        {
            get { return UsingShockList_.Count; }
            set { this.RaisePropertyChanged("UsingShockNum_"); }
        }

        public ObservableCollection<UsingVariableShock> UsingShockList_ { get; set; }
        public ObservableCollection<Variable> RegistedVariableList_ { get; set; }

        /// <summary>
        /// An entry counts as a duplicate when both the variable name and the shock name match, and
        /// a duplicate throws. New entries start with Multiple_ 1 and Using_ false.
        /// </summary>
        public void add_variableShock(Variable.Shock shock)
        {
            foreach (var usingshock in this.UsingShockList_)
            {
                if ((shock.AssociatedVariable_.Name_ == usingshock.VariableName_) 
                    && (shock.Name_ == usingshock.InternalShockName_))
                {
                    throw new Exception("already added.");
                }
            }
            this.UsingShockList_.Add(new UsingVariableShock(shock) { Multiple_ = 1 });
        }

        public void remove_variableShock(UsingVariableShock usingVariableShock)
        {
            UsingShockList_.Remove(usingVariableShock);
        }

        public override string build_contents(BuildError buildError)
        {
            var sb = new StringBuilder();
            sb.AppendLine("[VARIABLESHOCK]");
            sb.AppendLine("NAME=" + Name_ + ";");

            foreach (var us in UsingShockList_)
            {
                sb.AppendLine(us.build_contents(buildError));
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the list from KeyMap_. Each key containing SHOCK_VAR must split into exactly
        /// five parts, or the method throws. Parts 2 and 3 pick the variable and its shock by name,
        /// and a key whose variable or shock is not found is skipped. Part 4 gives Using_, and the
        /// key's value gives Multiple_.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            UsingShockList_.Clear();

            var shcokStringList = from key in KeyMap_.Keys
                              where key.Contains("SHOCK_VAR")
                              select key;

            var variables = VariableSection_.get_variables();
            foreach (var shcokString in shcokStringList)
            {
                var shockStringLiteral = shcokString.Split(':');
                if (shockStringLiteral.Length != 5)
                {
                    throw new Exception("shock_var_data error : var key name - " + shcokString);
                }
                else
                {
                    var variableName = shockStringLiteral[2];     // variable name               
                    var internalShockName = shockStringLiteral[3]; // internal shock name

                    var associatedVariable = variables.FirstOrDefault(x => x.Name_ == variableName);
                    if (associatedVariable != null)
                    {
                        var internalShock = associatedVariable.total_shock_list().FirstOrDefault(x => x.Name_ == internalShockName);
                        if(internalShock != null)
                        {
                            this.UsingShockList_.Add(new VariableShock.UsingVariableShock(internalShock)
                            {
                                Using_ = ConvertUtil.ToBool(shockStringLiteral[4]),
                                Multiple_ = KeyMap_[shcokString].ToDouble()
                            });
                        }
                    }    
                }
            }
        }

        /// <summary>
        /// Refreshes the registered variables before handing this section to a new
        /// VariableShockView.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            VariableShockView vlView = new VariableShockView();
            initiate_variables();
            vlView.read_shock(this);
            return vlView;
        }

        public enum _ShockTemplateType
        {
            AddUp, AddDown, MulUp, MulDown
        }

        /// <summary>
        /// Builds a standalone VariableShock with one entry per variable, each taking the
        /// variable's shock for the given template type and a multiplier of 1. Name_ and Parent_
        /// are left unset.
        /// </summary>
        public static VariableShock GetShock(_ShockTemplateType type, VariablesSection variableSection)
        {
            var variables = variableSection.get_variables();
            var vs = new VariableShock();
            vs.VariableSection_ = variableSection;
            vs.initiate_variables();

            foreach (var variable in variables)
            {
                //find matched shock
                var newShock = variable.get_shock(type);

                UsingVariableShock newUsingShock = new UsingVariableShock(newShock);
                newUsingShock.Multiple_ = 1;

                vs.UsingShockList_.Add(newUsingShock);
            }
            return vs;
        }
    }
}
