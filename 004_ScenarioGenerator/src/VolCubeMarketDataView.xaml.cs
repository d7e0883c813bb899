/*
 * Code-behind for a vol cube market data view. read_marketdata stores the market data object and
 * lists its reference dates. Picking a date calls load_date on that object and then removes every
 * tab from sigmacubeTabControl_, and no code here adds tabs back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// VolCubeMarketDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VolCubeMarketDataView : UserControl
    {
        /// <summary>
        /// These are static, so one width/height pair is shared by every instance.
        /// </summary>
        public static int WindowWidth_ = 600;
        public static int WindowHeight_ = 400;

        public VolCubeMarketData ViewModel_
        {
            get; set;
        }

        public VolCubeMarketDataView()
        {
            InitializeComponent();
        }

        public void read_marketdata(VolCubeMarketData marketdata)
        {
            ViewModel_ = marketdata;

            dateDataGrid_.ItemsSource = marketdata.RefDateList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void refresh_voldata()
        {
            sigmacubeTabControl_.Items.Clear();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dateDataGrid_.SelectedItem is DateTime load_date)
            {
                ViewModel_.load_date(load_date);
                // Runs after the new date is loaded, so no tab from the previous date remains.
                refresh_voldata();
            }
        }
    }
}
