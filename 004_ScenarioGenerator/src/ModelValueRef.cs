using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// An input taken from a process model of the scenario (for example the FX model of a
    /// currency). It is written as "NAME=process name;", "None" when no model is chosen; its value
    /// is the chosen model's initial value.
    /// </summary>
    public class ModelValueRef : INotifyPropertyChanged, IBuildContents, IView
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string modelName_;

        public ModelValueRef()
        {
            ProcessModels_ = new ObservableCollection<string>();
            modelName_ = "None";
        }

        public string Name_ { get; set; }

        public ProcessesSection ProcessesSection_ { get; set; }

        /// <summary>
        /// "None" followed by the names of the scenario's process models.
        /// </summary>
        public ObservableCollection<string> ProcessModels_ { get; set; }

        public string ModelName_
        {
            get { return modelName_; }
            set
            {
                if (modelName_ != value)
                {
                    modelName_ = value;
                    RaisePropertyChanged("ModelName_");
                    RaisePropertyChanged("Value_");
                }
            }
        }

        public ProcessModel model()
        {
            if (ProcessesSection_ == null)
                return null;
            return ProcessesSection_.get_processModel().FirstOrDefault(pm => pm.Name_ == modelName_);
        }

        /// <summary>
        /// The chosen model's initial value; 0 when no model is chosen.
        /// </summary>
        public double Value_
        {
            get
            {
                ProcessModel pm = model();
                return pm == null ? 0.0 : pm.initial_value();
            }
        }

        public void refresh_modelvalue_variable()
        {
            string current = modelName_;
            ProcessModels_.Clear();
            ProcessModels_.Add("None");
            foreach (ProcessModel pm in ProcessesSection_.get_processModel())
            {
                ProcessModels_.Add(pm.Name_);
            }
            modelName_ = current;
        }

        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            ModelName_ = KeyMap.ContainsKey(Name_) ? KeyMap[Name_].Value_ : "None";
        }

        public string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Name_ + "=" + ModelName_ + ";");
            return sb.ToString();
        }

        public Control view()
        {
            ModelValueRefView v = new ModelValueRefView();
            v.read_value(this);
            return v;
        }
    }
}
