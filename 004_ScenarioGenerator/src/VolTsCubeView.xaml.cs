using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// VolTsCubeView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VolTsCubeView : UserControl
    {
        public VolTsCubeView()
        {
            // Controls and layout come from VolTsCubeView.xaml through InitializeComponent.
            InitializeComponent();
        }
    }
}
