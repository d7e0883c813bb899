/*
 * Code-behind for the vanilla equity index option editor. read_calc binds the option to the main
 * grid and puts sub-views for its info, instrument, outputs, rate and volatility into their grids.
 * It clears each grid first, so a second call replaces the sub-views rather than stacking them.
 * The radio buttons then reflect ParaType_; their Checked handlers hide the Rf and Sigma grids in
 * Model mode and show them in Custom mode.
 */
using QLNet;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ScenarioGenerator
{
	/// <summary>
	/// VanillaEqIndexOptionView.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class VanillaEqIndexOptionView : UserControl
    {
        public VanillaEqIndexOption ViewModel_ { get; set; }
        
        public VanillaEqIndexOptionView()
        {
            InitializeComponent();
        }

        public void read_calc(VanillaEqIndexOption option)
        {
            ViewModel_ = option;
            mainGrid_.DataContext = ViewModel_;

            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            instrumentGrid_.Children.Clear();
            instrumentGrid_.Children.Add(InstrumentMxWpf.InstrumentWpf.view(ViewModel_.Instrument_));

            outputGrid_.Children.Clear();
            outputGrid_.Children.Add(ViewModel_.output_view());

            driftGrid_.Children.Clear();
            driftGrid_.Children.Add(ViewModel_.Rf_.view());
            sigmaGrid_.Children.Clear();
            sigmaGrid_.Children.Add(ViewModel_.Sigma_.view());

            // Runs after the grids are filled; checking a radio raises its Checked handler, which
            // sets the grids' visibility. Any other ParaType_ value leaves both radios as they
            // were.
            refresh_parameter_radio();
        }


        private void refresh_parameter_radio()
        {
            if (ViewModel_.ParaType_ == Calculation._ParaType.Model)
            {
                modelRb_.IsChecked = true;
            }
            else if (ViewModel_.ParaType_ == Calculation._ParaType.Custom)
            {
                customRb_.IsChecked = true;
            }
        }

        private void modelPricingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            driftGrid_.Visibility = Visibility.Collapsed;
            sigmaGrid_.Visibility = Visibility.Collapsed;
        }

        private void customPricingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            driftGrid_.Visibility = Visibility.Visible;
            sigmaGrid_.Visibility = Visibility.Visible;
        }
    }
}
