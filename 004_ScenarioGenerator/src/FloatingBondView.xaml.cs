/*
 * Code-behind for the WPF control that FloatingBond.view returns. read_calc stores the calculation
 * in ViewModel_ by reference, so the control and the calculation share one object.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class FloatingBondView : UserControl
    {
        public FloatingBond ViewModel_ { get; set; }

        public FloatingBondView()
        {
            InitializeComponent();
        }

        public void read_calc(FloatingBond floatingBond)
        {
            ViewModel_ = floatingBond;
        }

        #region UI Events

        private void modelPricingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            
        }

        private void customPricingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
           
        }

        #endregion
    }
}
