/*
 * Code-behind for the control that VanillaSwap.view returns. read_calc keeps the swap in
 * ViewModel_ and places the view that InstrumentWpf builds for its instrument into
 * instrumentGrid_.
 */
using System.Windows;
using System.Windows.Controls;
using InstrumentMxWpf;
using InstrumentMx;

namespace ScenarioGenerator
{
    public partial class VanillaSwapView : UserControl
    {
        public VanillaSwap ViewModel_ { get; set; }

        public VanillaSwapView()
        {
            InitializeComponent();
        }

        public void read_calc(VanillaSwap calc)
        {
            ViewModel_ = calc;

            // Clearing first means a repeated read_calc replaces the instrument view rather than
            // stacking a second one on top.
            instrumentGrid_.Children.Clear();
            instrumentGrid_.Children.Add(InstrumentWpf.view(ViewModel_.Instrument_));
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
