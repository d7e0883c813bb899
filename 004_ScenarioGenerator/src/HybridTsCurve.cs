/*
 * Forms the base for hybrid curves, which pair a deterministic or stochastic type and a yield or
 * vol curve type with an inner TsCurve that holds the points. editor_build and build_contents
 * handle the hybrid type, curve type and process model name keys, then delegate to TsCurve_ for
 * the curve's own keys. Name_ keeps the inner curve named Name_ plus _HYBRID, so TsCurve_ must be
 * assigned before Name_ changes. The owning process model is left out when process models are
 * offered for reference.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;

namespace ScenarioGenerator
{
    public abstract class HybridTsCurve : IBuildContents, IView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public enum _Type { Deterministic, Stochastic };
        public enum _CurveType { Yield, Vol };

        protected string name_;
        protected string processModelRefName_;

        protected ProcessModel ownerProcessModel_;

        /// <summary>
        /// name_ is set through the field, not Name_, because TsCurve_ is still null here and the
        /// property would dereference it.
        /// </summary>
        public HybridTsCurve()
        {
            name_ = "Unknown";
            Type_ = _Type.Deterministic;
            ProcessModelRefName_ = "None";
        }

        public string Name_
        {
            get { return name_; }
            set
            {
                // For example, Name_ "H1" renames the inner curve to H1_HYBRID; an inner FxTsCurve
                // then reads and writes H1_HYBRID_CURVE_TENOR, next to this class's
                // H1_HYBRID_TYPE.
                if (name_ != value)
                {
                    name_ = value;
                    TsCurve_.Name_ = value + "_HYBRID";
                    RaisePropertyChanged();
                }
            }
        }

        public string ProcessModelRefName_
        {
            get { return processModelRefName_; }
            set
            {
                if (processModelRefName_ != value)
                {
                    processModelRefName_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ProcessModel OwnerProcessModel_
        {
            get { return ownerProcessModel_; }
            set
            {
                if (ownerProcessModel_ != value)
                {
                    ownerProcessModel_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public _Type Type_ { get; set; }
        public _CurveType CurveType_ { get; set; }

        protected ProcessesSection processesSection_;
        public ProcessesSection ProcessesSection_
        {
            get { return processesSection_; }
            set
            {
                if (processesSection_ != value)
                {
                    processesSection_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        private TsCurve tsCurve_;
        public TsCurve TsCurve_
        {
            get { return tsCurve_; }
            set
            {
                if (tsCurve_ != value)
                {
                    tsCurve_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool _ { get; set; }

        /// <summary>
        /// All three keys must be present in KeyMap; the inner curve is read last, after this
        /// object's fields are set.
        /// </summary>
        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            Type_ = KeyMap[Name_ + "_HYBRID_TYPE"].ToEnum<_Type>();
            CurveType_ = KeyMap[Name_ + "_HYBRID_CURVE_TYPE"].ToEnum<_CurveType>();
            ProcessModelRefName_ = KeyMap[Name_ + "_PROCESSMODEL_NAME"].Value_;
            tsCurve_.editor_build(KeyMap);
        }

        public string build_contents(BuildError buildError)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine(Name_ + "_HYBRID_TYPE=" + Type_.ToString().ToUpper() + ";");
            str.AppendLine(Name_ + "_HYBRID_CURVE_TYPE=" + CurveType_.ToString().ToUpper() + ";");
            // Besides the enum names, the process model name is upper-cased too, so the default
            // None is written as NONE.
            str.AppendLine(Name_ + "_PROCESSMODEL_NAME=" + ProcessModelRefName_.ToUpper() + ";");
            str.AppendLine(tsCurve_.build_contents(buildError));

            return str.ToString();
        }

        public System.Windows.Controls.Control view()
        {
            HybridTsCurveView view = new HybridTsCurveView();
            view.read_curve(this);
            return view;
        }

        /// <summary>
        /// Compares by object reference, so with no owner set every process model from
        /// ProcessesSection_ is returned; ProcessesSection_ must be set.
        /// </summary>
        public System.Collections.IEnumerable get_processModel_except_owner()
        {
            List<ProcessModel> list = ProcessesSection_.get_processModel();
            List<ProcessModel> except = new List<ProcessModel>();
            foreach (var item in list)
            {
                if (ownerProcessModel_ != item)
                    except.Add(item);
            }
            return except;
        }
    }
}
