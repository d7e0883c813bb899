/*
 * Hosts the Hull-White one-factor market-consistent calibration screen. read_parameter binds a
 * view model and places its parameter, cap and swaption market-data views in their grids, then
 * selects the tab that matches CurrentTool_. Switching tabs writes the tab header back into
 * CurrentTool_, and the view model uses that value to choose cap or swaption data.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// HullWhite1FParameterMarketConsistentCalibrationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HullWhite1FParameterMarketConsistentCalibrationView : UserControl
    {
        public HullWhite1FParameterMarketConsistentCalibrationViewModel ViewModel_ { get; set; }
        
        public HullWhite1FParameterMarketConsistentCalibrationView()
        {
            InitializeComponent();
        }

        //*****************************************************
        // 설 명   : 시나리오 모델에서 읽어서 파라미터 데이터 뷰 모델에 넣어준다.
        //*****************************************************
        public void read_parameter(HullWhite1FParameterMarketConsistentCalibrationViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            paraGrid_.Children.Clear();
            paraGrid_.Children.Add(ViewModel_.ParameterData_.view());
            capmarketdataGrid_.Children.Clear();
            capmarketdataGrid_.Children.Add(ViewModel_.CapMarketDataCalibrationViewModel_.view());
            swaptionmarketdataGrid_.Children.Clear();
            swaptionmarketdataGrid_.Children.Add(ViewModel_.SwaptionMarketDataCalibrationViewModel_.view());
            // The comparison ignores case, and any value other than CAP selects the second tab, so
            // "Cap" gives 0 and "Swaption" gives 1.
            toolTc_.SelectedIndex = ViewModel_.CurrentTool_.ToUpper() == "CAP" ? 0 : 1;
        }

        private void toolTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem item = toolTc_.SelectedItem as TabItem;

            // The header text itself becomes the tool name, so the cap tab's header must read CAP
            // in some letter case for cap data to be used.
            ViewModel_.CurrentTool_ = item.Header.ToString();
        }

    }
}
