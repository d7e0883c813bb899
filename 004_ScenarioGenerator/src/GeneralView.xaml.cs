using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The generation settings of a scenario (GENERAL section) and its time grid.
    /// </summary>
    public partial class GeneralView : UserControl
    {
        public GenerationEnviromentTag.General ViewModel_ { get; set; }

        public GeneralView()
        {
            InitializeComponent();
        }

        public void read_enviroment(GenerationEnviromentTag.General general)
        {
            ViewModel_ = general;
            mainGrid_.DataContext = ViewModel_;
        }
    }
}
