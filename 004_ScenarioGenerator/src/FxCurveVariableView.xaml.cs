/*
 * Displays an FxCurveVariable: one grid lists the curve points, another lists the shock
 * definitions, and selecting a shock applies it to the curve at once. read_variable must be called
 * before any button or selection handler runs, since they all go through ViewModel_.
 */
namespace ScenarioGenerator
{
    using InsuranceHedge;
    using static InsuranceHedge.MarketDataViewModel;
    using MahApps.Metro.Controls;
    using System.Windows.Controls;

    public partial class FxCurveVariableView : UserControl
    {
        public FxCurveVariableView()
        {
            InitializeComponent();
        }

        public FxCurveVariable ViewModel_ { get; set; }

        private void DataGrid_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers count from 1, so the first data row shows 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void read_variable(FxCurveVariable fxCurveVariable)
        {
            ViewModel_ = fxCurveVariable;

            mainGrid_.DataContext = ViewModel_;

            // The grids receive the variable's own collections, not copies.
            valuesDataGrid_.ItemsSource = ViewModel_.FxTsCurve_.FxTsCurveData_;

            shockListDataGrid_.ItemsSource = ViewModel_.ShockDefList_;
        }

        private void shockListDataGrid__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            FxCurveVariable.FxCurveShock selectedShock = shockListDataGrid_.SelectedItem as FxCurveVariable.FxCurveShock;
            if (selectedShock != null)
            {
                // Writes ShockedRate_ on every point of the bound variable's curve.
                selectedShock.do_shock(ViewModel_);
            }
        }

        private void LoadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens a 400 by 400 modal window holding a MarketDataView limited to curve data;
            // ShowDialog blocks until the window closes.
            var metroWindow = new MetroWindow();
            metroWindow.Width = 400;
            metroWindow.Height = 400;
            MarketDataView marketDataView = new MarketDataView();
            marketDataView.set_enable(true);
            marketDataView.enable(InsuranceHedge.MarketDataViewModel.Type.Curve);
            metroWindow.Content = marketDataView;

            var result = metroWindow.ShowDialog();
        }

        private void AddShockButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel_.addShock();
        }

        private void RemoveShockButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only a row of the shock grid can be removed, and nothing happens when no row is
            // selected.
            FxCurveVariable.FxCurveShock selected = shockListDataGrid_.SelectedItem as FxCurveVariable.FxCurveShock;

            if (selected != null)
            {
                ViewModel_.removeShock(selected);
            }
        }
    }
}
