/*
 * Code-behind for the WPF control that ForwardRate.view returns; read_calc keeps no reference to
 * the calculation it receives.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class ForwardRateView : UserControl
    {
        public ForwardRateView()
        {
            InitializeComponent();
        }

        public void read_calc(ForwardRate forwardRate)
        {
            
        }
    }
}
