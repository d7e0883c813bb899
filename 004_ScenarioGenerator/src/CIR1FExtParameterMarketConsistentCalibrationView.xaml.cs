/*
 * Code-behind for the market-consistent calibration screen. read_parameter binds the view model
 * and places the parameter view and the cap and swaption market-data views into their grids. It
 * then selects the tab that matches CurrentTool_, and switching tabs writes the tab header text
 * back into CurrentTool_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FExtParameterMarketConsistentCalibrationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CIR1FExtParameterMarketConsistentCalibrationView : UserControl
    {
        public CIR1FExtParameterMarketConsistentCalibrationViewModel ViewModel_ { get; set; }
        public void read_parameter(CIR1FExtParameterMarketConsistentCalibrationViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            paraGrid_.Children.Clear();
            paraGrid_.Children.Add(ViewModel_.ParameterData_.view());
                       
            capmarketdataGrid_.Children.Clear();
            capmarketdataGrid_.Children.Add(ViewModel_.CapMarketDataCalibrationViewModel_.view());

            swaptionmarketdataGrid_.Children.Clear();
            swaptionmarketdataGrid_.Children.Add(ViewModel_.SwaptionMarketDataCalibrationViewModel_.view());
            // Tab 0 is chosen when CurrentTool_ equals "CAP" ignoring case, and any other value
            // picks tab 1. ViewModel_ is assigned above first because a selection change can raise
            // the handler below, which writes into it.
            toolTc_.SelectedIndex = ViewModel_.CurrentTool_.ToUpper() == "CAP" ? 0 : 1;
           
        }
        public CIR1FExtParameterMarketConsistentCalibrationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header text becomes the tool name, so the cap tab's header must read "Cap" in some
        /// case for the cap branch to be taken.
        /// </summary>
        private void toolTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem currentTab = toolTc_.SelectedItem as TabItem;
            ViewModel_.CurrentTool_ = currentTab.Header.ToString();
        }
    }
}
