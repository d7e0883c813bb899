using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// MovingAvgHistCalculationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MovingAvgHistCalculationView : UserControl
    {
        public MovingAvgHistCalculationView()
        {
            InitializeComponent();
        }
    }
}
