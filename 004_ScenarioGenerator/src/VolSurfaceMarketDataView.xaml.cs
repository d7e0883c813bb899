/*
 * Shows volatility surface market data in two grids: read_marketdata binds the reference-date list
 * and the surface rows, and picking a date loads that date into the view model and rebuilds the
 * surface columns from its tenors. read_marketdata must run before any date is selected, because
 * the selection handler uses ViewModel_.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;

namespace ScenarioGenerator {
    /// <summary>
    /// VolSurfaceMarketDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VolSurfaceMarketDataView : UserControl {
        public static int WindowWidth_ = 600;
        public static int WindowHeight_ = 400;

        public VolSurfaceMarketData ViewModel_ { get; set; }

        public VolSurfaceMarketDataView() {
            InitializeComponent();
        }

        public void read_marketdata(VolSurfaceMarketData marketdata) {
            ViewModel_ = marketdata;
            dateDataGrid_.ItemsSource = marketdata.RefDateList_;
            sigmasurfaceDataGrid_.ItemsSource = ViewModel_.VolSurface_.VolTsSurfaceData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e) {
            // Row headers are numbered from one, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // When nothing is selected, or the item is not a DateTime, the cast yields null and
            // the handler does nothing.
            var refdate = dateDataGrid_.SelectedItem as DateTime?;
            if(refdate != null) {
                ViewModel_.load_date(refdate.Value);
                sigmasurfaceDataGrid_column_refresh(ViewModel_.VolSurface_.Tenors_);
            }
        }

        private void sigmasurfaceDataGrid_column_refresh(List<string> tenors) {
            sigmasurfaceDataGrid_.Columns.Clear();
            sigmasurfaceDataGrid_.Columns.Add(new DataGridTextColumn { Header = "Strike", Binding = new System.Windows.Data.Binding("Strike_") });
            for(int i = 0; i < tenors.Count; i++)
            {
                // Column i binds position i of Volatilities_, so tenors and volatilities must
                // share order; tenors ["1M","3M"] give columns bound to Volatilities_[0] and
                // Volatilities_[1].
                sigmasurfaceDataGrid_.Columns.Add(new DataGridTextColumn { Header = tenors[i], Binding = new System.Windows.Data.Binding($"Volatilities_[{i}]") });
            }
        }
    }
}
