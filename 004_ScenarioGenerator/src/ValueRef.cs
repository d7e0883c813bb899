using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// A scalar model input that either holds its own value or takes it from a scenario variable
    /// of type VALUE. It is written as "NAME=value;", "NAME_REF=variable;" and
    /// "NAME_REF_USING=TRUE|FALSE;", the pattern the curves use for their references.
    /// </summary>
    public class ValueRef : INotifyPropertyChanged, IBuildContents, IView
    {
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private string labelName_;
        private double value_;
        private bool isRefUsing_;
        private ValueVariable value_Ref_;
        private ObservableCollection<Variable> valueVariables_;

        public ValueRef()
        {
            valueVariables_ = new ObservableCollection<Variable>();
            value_Ref_ = new ValueVariable() { Name_ = "None" };
        }

        public string Name_ { get; set; }

        /// <summary>
        /// An empty or null label falls back to Name_.
        /// </summary>
        public string LabelName_
        {
            get
            {
                if (labelName_ == "" || labelName_ == null)
                    return Name_;
                return labelName_;
            }
            set { labelName_ = value; }
        }

        public double LabelWidth_ { get; set; }

        public double Value_
        {
            get { return value_; }
            set
            {
                if (value_ != value)
                {
                    value_ = value;
                    RaisePropertyChanged("Value_");
                }
            }
        }

        public bool IsRefUsing_
        {
            get { return isRefUsing_; }
            set
            {
                if (isRefUsing_ != value)
                {
                    isRefUsing_ = value;
                    RaisePropertyChanged("IsRefUsing_");
                }
            }
        }

        public ValueVariable Value_Ref_
        {
            get { return value_Ref_; }
            set
            {
                if (value_Ref_ != value)
                {
                    value_Ref_ = value;
                    RaisePropertyChanged("Value_Ref_");
                }
            }
        }

        public ObservableCollection<Variable> ValueVariables_
        {
            get { return valueVariables_; }
            set
            {
                if (valueVariables_ != value)
                {
                    valueVariables_ = value;
                    RaisePropertyChanged("ValueVariables_");
                }
            }
        }

        public VariablesSection VariablesSection_ { get; set; }

        /// <summary>
        /// Rebuilds the choice list: "None" first, then the scenario's VALUE variables. The current
        /// reference is kept.
        /// </summary>
        public void refresh_value_variable()
        {
            ValueVariable current = value_Ref_;
            valueVariables_.Clear();
            valueVariables_.Add(new ValueVariable() { Name_ = "None" });
            foreach (Variable var in VariablesSection_.get_variables())
            {
                if (var.type() == "VALUE")
                    valueVariables_.Add(var);
            }
            value_Ref_ = current;
        }

        /// <summary>
        /// NAME must be present. A missing reference reads as "NULL" and unused. With a reference
        /// in use, the referenced variable's value replaces the one read.
        /// </summary>
        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            double value = KeyMap[Name_].ToDouble();
            string ref_name = KeyMap.ContainsKey(Name_ + "_REF") ? KeyMap[Name_ + "_REF"].Value_ : "NULL";
            bool refUsing = KeyMap.ContainsKey(Name_ + "_REF_USING") ? KeyMap[Name_ + "_REF_USING"].ToBool() : false;

            Value_Ref_ = new ValueVariable() { Name_ = ref_name };
            List<Variable> listVars = valueVariables_.Where(v => v.Name_ == ref_name).ToList();
            if (listVars.Count == 0 && refUsing == true)
                throw new Exception("ref value variable doesn't exist : " + ref_name);

            if (ref_name != "NULL" && refUsing == true)
            {
                Value_Ref_ = listVars[0] as ValueVariable;
                value = Value_Ref_.Value_;
            }

            IsRefUsing_ = refUsing;
            Value_ = value;
        }

        public string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Name_ + "=" + Value_.ToString() + ";");
            sb.AppendLine(Name_ + "_REF=" + Value_Ref_.Name_ + ";");
            // The "None" choice means no reference, whatever the flag says.
            if (Value_Ref_.Name_.ToUpper() == "NONE") IsRefUsing_ = false;
            sb.AppendLine(Name_ + "_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            return sb.ToString();
        }

        public Control view()
        {
            ValueRefView v = new ValueRefView();
            v.read_value(this);
            return v;
        }
    }

    /// <summary>
    /// A plain value (initial values).
    /// </summary>
    public class DefaultValueRef : ValueRef
    {
    }

    /// <summary>
    /// A rate input (risk-free and dividend rates).
    /// </summary>
    public class RateValueRef : ValueRef
    {
    }

    /// <summary>
    /// A volatility input.
    /// </summary>
    public class SigmaeValueRef : ValueRef
    {
    }
}
