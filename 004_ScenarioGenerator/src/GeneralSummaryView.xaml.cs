using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// One line of a scenario's generation settings, for the scenario overview.
    /// </summary>
    public partial class GeneralSummaryView : UserControl
    {
        public GenerationEnviromentTag.General ViewModel_ { get; set; }

        public GeneralSummaryView()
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
