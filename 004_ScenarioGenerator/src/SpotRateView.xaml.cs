using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class SpotRateView : UserControl
    {
        public SpotRateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called by SpotRate.view right after construction. The calculation is not stored.
        /// </summary>
        public void read_calc(SpotRate spotRate)
        {
            
        }
    }
}
