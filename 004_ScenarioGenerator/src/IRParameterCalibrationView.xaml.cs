using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Market-consistent calibration panel of an interest-rate model: the parameters, the cap and
    /// swaption market data, and the Get Parameter, Calibrate, Results and Apply actions. It has the
    /// layout of the model-specific calibration views.
    /// </summary>
    public partial class IRParameterCalibrationView : UserControl
    {
        public IRParameterCalibrationViewModel ViewModel_ { get; set; }

        public IRParameterCalibrationView()
        {
            InitializeComponent();
        }

        public void read_parameter(IRParameterCalibrationViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            paraGrid_.Children.Clear();
            paraGrid_.Children.Add(ViewModel_.ParameterData_.view());

            capmarketdataGrid_.Children.Clear();
            capmarketdataGrid_.Children.Add(ViewModel_.CapMarketDataCalibrationViewModel_.view());

            swaptionmarketdataGrid_.Children.Clear();
            swaptionmarketdataGrid_.Children.Add(ViewModel_.SwaptionMarketDataCalibrationViewModel_.view());
        }

        /// <summary>
        /// The tab header text, "Cap" or "Swaption", becomes CurrentTool_.
        /// </summary>
        private void toolTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem currentTab = toolTc_.SelectedItem as TabItem;
            if (ViewModel_ != null && currentTab != null)
                ViewModel_.CurrentTool_ = currentTab.Header.ToString();
        }
    }
}
