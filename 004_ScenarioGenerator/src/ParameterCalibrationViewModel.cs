using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// Calibration panel of a process model. Calibrate writes the model and its calibration
    /// block to a .clb file and runs the engine on it; Results lists what the engine wrote and
    /// copies the chosen iteration into ParameterData_; Apply puts ParameterData_'s result values
    /// into the model; Get Parameter copies the model's values into ParameterData_.
    /// </summary>
    public abstract class ParameterCalibrationViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string currentTool_;

        public ParameterCalibrationViewModel()
        {
            CalibrationResultsCommand_ = new CalibrationResultsCommand(this);
            GetParameterCommand_ = new GetParameterCommand(this);
        }

        public ProcessModel Model_ { get; set; }

        public string CurrentTool_
        {
            get { return currentTool_; }
            set
            {
                if (currentTool_ != value)
                {
                    currentTool_ = value;
                    RaisePropertyChanged("CurrentTool_");
                }
            }
        }

        public CalibrationParameterData ParameterData_ { get; set; }

        public CalibrationResultsViewModel CalibrationResultsViewModel_ { get; set; }

        #region Command
        public CalibrateCommand CalibrateCommand_ { get; set; }
        public CalibrationResultsCommand CalibrationResultsCommand_ { get; set; }
        public GetParameterCommand GetParameterCommand_ { get; set; }

        public RelayCommand _calibrateCommand;
        public ICommand CalibrateCommand
        {
            get { return _calibrateCommand ?? (_calibrateCommand = new RelayCommand(param => CalibrateCommand_.Execute(param), param => CalibrateCommand_ != null && CalibrateCommand_.CanExecute(param))); }
        }

        public RelayCommand _calibrationResultsCommand;
        public ICommand CalibrationResultsCommand
        {
            get { return _calibrationResultsCommand ?? (_calibrationResultsCommand = new RelayCommand(param => CalibrationResultsCommand_.Execute(param), param => CalibrationResultsCommand_.CanExecute(param))); }
        }

        public RelayCommand _getParameterCommand;
        public ICommand GetParameterCommand
        {
            get { return _getParameterCommand ?? (_getParameterCommand = new RelayCommand(param => GetParameterCommand_.Execute(param), param => GetParameterCommand_.CanExecute(param))); }
        }

        public RelayCommand _applyParameterCommand;
        public ICommand ApplyParameterCommand
        {
            get { return _applyParameterCommand ?? (_applyParameterCommand = new RelayCommand(param => apply_parameter(), param => Model_ != null && ParameterData_ != null)); }
        }
        #endregion

        /// <summary>
        /// The calibration block of the process text; models without calibration write nothing.
        /// </summary>
        public virtual string build_contents(BuildError buildError)
        {
            return "";
        }

        public virtual void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
        }

        public virtual void copyParameter(ProcessModel pm)
        {
        }

        public virtual void get_calibrationtool_from_marketdatavm()
        {
        }

        public abstract Control view();

        /// <summary>
        /// The .clb text: the id, the time it was made, the scenario's reference date and the
        /// folder the engine writes its result file to, then the model's process text. Models
        /// whose process text carries no calibration block (G2Ext, CIR1FExt) get this view
        /// model's block appended.
        /// </summary>
        public string calibrate_contents(DateTime dt, string calibrateId)
        {
            BuildError buildError = new BuildError();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("CALIBRATION_ID=" + calibrateId + ";");
            sb.AppendLine("CALIBRATION_DATE=" + dt.ToString("yyyyMMddHHmmss") + ";");
            ScenarioInfo scen = Model_.Parent_ == null ? null : Model_.Parent_.Parent_ as ScenarioInfo;
            if (scen != null)
                sb.AppendLine("REFERENCE_DATE=" + scen.enviromentSection().getReferenceDate().ToString("yyyyMMdd") + ";");
            sb.AppendLine("RESULT_DIR=" + CalibrationResultsViewModel_.DataDir_.FullName + ";");

            string model = Model_.build_contents(buildError);
            sb.Append(model);
            if (model.Contains("CALIBRATION_TOOL=") == false)
                sb.Append(build_contents(buildError));

            return sb.ToString();
        }

        /// <summary>
        /// Sets the model's parameters to ParameterData_'s result values.
        /// </summary>
        public void apply_parameter()
        {
            Model_.setParameter(ParameterData_);
        }
    }
}
