using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Grid of the swaption market data rows.
    /// </summary>
    public partial class SwaptionMarketDataCalibrationView : UserControl
    {
        public SwaptionMarketDataCalibrationViewModel ViewModel_ { get; set; }

        public SwaptionMarketDataCalibrationView()
        {
            InitializeComponent();
        }

        public void read_data(SwaptionMarketDataCalibrationViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            swaptionDataGrid_.ItemsSource = ViewModel_.MarketDataList_;
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.MarketDataList_.Add(new SwaptionMarketDataCalibrationViewModel.SwaptionMarketData() { Expiry_ = "1Y", Tenor_ = "1Y" });
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = swaptionDataGrid_.SelectedItem as MarketDataCalibrationViewModel.MarketData;
            if (selected != null)
                ViewModel_.MarketDataList_.Remove(selected);
        }
    }
}
