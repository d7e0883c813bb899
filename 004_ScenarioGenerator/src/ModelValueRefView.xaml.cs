using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The choice of a process model for a ModelValueRef, with the value it gives.
    /// </summary>
    public partial class ModelValueRefView : UserControl
    {
        public ModelValueRef ViewModel_ { get; set; }

        public ModelValueRefView()
        {
            InitializeComponent();
        }

        public void read_value(ModelValueRef modelValueRef)
        {
            ViewModel_ = modelValueRef;
            if (ViewModel_.ProcessesSection_ != null)
                ViewModel_.refresh_modelvalue_variable();
            modelCb_.ItemsSource = ViewModel_.ProcessModels_;
            mainGrid_.DataContext = ViewModel_;
        }
    }
}
