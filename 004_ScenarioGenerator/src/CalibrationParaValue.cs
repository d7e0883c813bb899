/*
 * Holds one scalar calibration parameter: a fixed flag, an initial value and a result value, plus
 * a label width and label text for display. It moves between a key map (editor_build and
 * build_contents), a JSON object (load_from_json) and a bound view. The key-map keys are
 * "CALIBRATION_" + Name_ + "_FIX", "_INIT" or "_RESULT", so Name_ must be set before those methods
 * run. Unlike the curve, these keys carry no "PARA_" part.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CalibrationParaValue : IBuildContents, IView, INotifyPropertyChanged
    {
        #region Property
        /// <remarks>Name_</remarks>
        public String Name_ { get; set; }
        /// <remarks>LabelWidth_</remarks>
        public double LabelWidth_
        {
            get { return labelWidth_; }
            set
            {
                if (labelWidth_ != value)
                {
                    labelWidth_ = value;
                    RaisePropertyChanged("LabelWidth_");
                }
            }
        }
        /// <remarks>LabelName_</remarks>
        public string LabelName_
        {
            get {
                // Falls back to Name_ when no label is set, so an unlabelled parameter shows its
                // key name.
                if (labelName_ == "" || labelName_ == null)
                {
                    return Name_;
                }
                return labelName_;
            }
            set
            {
                // Unlike the other setters, this one raises no PropertyChanged.
                if (labelName_ != value)
                {
                    labelName_ = value;
                }
            }
        }
        /// <remarks>Fix_</remarks>
        public bool Fix_
        {
            get { return fix_; }
            set
            {
                if (fix_ != value)
                {
                    fix_ = value;
                    RaisePropertyChanged("Fix_");
                }
            }
        }
        /// <remarks>InitialValue_</remarks>
        public double InitialValue_
        {
            get { return initialValue_; }
            set
            {
                if (initialValue_ != value)
                {
                    initialValue_ = value;
                    RaisePropertyChanged("InitialValue_");
                }
            }
        }
        /// <remarks>ResultValue_</remarks>
        public double ResultValue_
        {
            get { return resultValue_; }
            set
            {
                if (resultValue_ != value)
                {
                    resultValue_ = value;
                    RaisePropertyChanged("ResultValue_");
                }
            }
        }
        #endregion Property

        #region PropertyChanged
        /// <remarks>PropertyChanged</remarks>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <remarks>RaisePropertyChanged</remarks>
        protected void RaisePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                new PropertyChangedEventArgs(propertyName));
        }
        private double labelWidth_;
        private string labelName_;
        private bool fix_;
        private double initialValue_;
        private double resultValue_;
        #endregion PropertyChanged

        private string Prefix_ = "CALIBRATION_";

        public CalibrationParaValue()
        {
            Name_ = "NotDef";
            // False is already the field's default, so the setter sees no change and raises
            // nothing.
            Fix_ = false;            
        }

        #region Method
        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            Fix_ = KeyMap[Prefix_ + Name_ + "_FIX"].ToBool();
            InitialValue_ = Convert.ToDouble(KeyMap[Prefix_ + Name_ + "_INIT"].Value_);
            ResultValue_ = Convert.ToDouble(KeyMap[Prefix_ + Name_ + "_RESULT"].Value_);
        }
        public string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();

            // Writes single "key=value;" lines directly. For Name_ "Sigma" with Fix_ set, the
            // first line is "CALIBRATION_Sigma_FIX=True;".
            sb.AppendLine(Prefix_ + Name_ + "_FIX=" + Fix_ + ";");
            sb.AppendLine(Prefix_ + Name_ + "_INIT=" + InitialValue_.ToString() + ";");
            sb.AppendLine(Prefix_ + Name_ + "_RESULT=" + ResultValue_.ToString() + ";");

            return sb.ToString();
        }
        public void load_from_json(JObject json)
        {
            // Reads the keys "initialvalue", "resultvalue" and "fixed", which differ from the
            // curve's JSON keys.
            InitialValue_ = (double)json["initialvalue"];
            ResultValue_ = (double)json["resultvalue"];
            Fix_ = (bool)json["fixed"];
        }
        #endregion Method

        #region View
        public Control view()
        {
            // A new view is built on each call and bound to this same instance.
            CalibrationParaValueView v = new CalibrationParaValueView();
            v.read_para(this);

            return v;
        }
        #endregion View
    }
}
