/*
 * Shows cap market data for calibration in a grid and lets the user load it from saved data.
 * read_data must be called first: it stores the view model, makes it the grid's data context and
 * binds the grid rows to MarketDataList_, which the other handlers then reach through ViewModel_.
 * The load button opens a modal window over a CapVolSurfaceMarketData and, on OK, passes it to the
 * view model. The refresh helpers rebuild the grid's columns for either a strike-by-tenor surface
 * layout or a flat layout with one row per point.
 */
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFFolderBrowser;
using InsuranceHedge;
using System.Windows.Data;

using MahApps.Metro.Controls;
using ScenarioGenerator.Scenario.Process.IRCalibrationTools.Gaussian_HW;

namespace ScenarioGenerator
{
    /// <summary>
    /// CapMarketDataCalibrationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CapMarketDataCalibrationView : UserControl
    {
        public CapMarketDataCalibrationViewModel ViewModel_ { get; set; }
        public CapMarketDataCalibrationView()
        {
            InitializeComponent();
        }
        public void read_data(CapMarketDataCalibrationViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;

            capDataGrid_.ItemsSource = vm.MarketDataList_;

        }
        //왼쪽에 순서대로 숫자 붙여줌
        public void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            
            var metro = new MetroWindow();

            metro.Width = VolSurfaceMarketDataView.WindowWidth_;
            metro.Height = VolSurfaceMarketDataView.WindowHeight_;

            // The file list fills this object in place. Only a dialog result of true sends it to
            // the view model, so cancelling or closing the window leaves the grid's data
            // unchanged.
            VolSurfaceMarketData parameter = new CapVolSurfaceMarketData();
            FileUserDataViewModel fileUserDataViewModel = new FileUserDataViewModel(parameter);
            fileUserDataViewModel.file_userdatalist_load();
            metro.Content = fileUserDataViewModel.view();
            bool? result = metro.ShowDialog();
            if (result == true && result != null)
            {
                this.ViewModel_.setMarketData(parameter);
            }
        }

        /// <summary>
        /// Lays the grid out as a surface: a Strike column plus one column per tenor, each bound by
        /// position into the row's Values_. With tenors 1Y and 2Y the columns are Strike, then 1Y
        /// bound to Values_[0], then 2Y bound to Values_[1].
        /// </summary>
        private void refresh_surface_datagrid(VolSurfaceMarketData market)
        {
            capDataGrid_.Columns.Clear();

            capDataGrid_.Columns
                        .Add(new DataGridTextColumn()
                        {
                            Header = "Strike",
                            Binding = new Binding("Strike_"),
                            Width = 60,
                        });
            for (int tenor = 0; tenor < market.VolSurface_.Tenors_.Count; tenor++)
            {
                capDataGrid_.Columns
                            .Add(new DataGridTextColumn()
                            {
                                Header = market.VolSurface_.Tenors_[tenor],
                                Binding = new Binding("Values_[" + tenor + "]"),
                                Width = 60,
                            });                
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Rebinds the grid to MarketDataList_ and rebuilds four columns: a Use check box, then
        /// Strike, Tenor and Value text columns. Each row is then one market point.
        /// </summary>
        private void none_refresh()
        {
           
            capDataGrid_.ItemsSource = ViewModel_.MarketDataList_;
            capDataGrid_.Columns.Clear();

            capDataGrid_.Columns
                        .Add(new DataGridCheckBoxColumn()
                        {
                            Header = "Use",
                            Binding = new Binding("Using_"),
                            Width = 60,
                        });

            capDataGrid_.Columns
                        .Add(new DataGridTextColumn()
                        {
                            Header = "Strike",
                            Binding = new Binding("Strike_"),
                            Width = 60,
                        });
            capDataGrid_.Columns
                        .Add(new DataGridTextColumn()
                        {
                            Header = "Tenor",
                            Binding = new Binding("Tenor_"),
                            Width = 60,
                        });
            capDataGrid_.Columns
                        .Add(new DataGridTextColumn()
                        {
                            Header = "Value",
                            Binding = new Binding("Value_"),
                            Width = 60,
                        });
        }

        /// <summary>
        /// Swaps the rows for the view model's tenorData but leaves the current columns in place.
        /// </summary>
        private void tenor_refresh()
        {            
            capDataGrid_.ItemsSource = ViewModel_.tenorData();
        }

        private void strike_refresh()
        {            
        }
    }
}
