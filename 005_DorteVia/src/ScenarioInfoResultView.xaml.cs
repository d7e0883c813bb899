using System;
using System.Windows;
using System.Windows.Controls;
using ScenarioGenerator;

namespace DorteVia
{
    /// <summary>
    /// One stored result: its summary, its data files, the per-step statistics and plot of the file
    /// chosen, its export choices, its folders and its validation report.
    /// </summary>
    public partial class ScenarioInfoResultView : UserControl
    {
        public ScenarioInfoResult ViewModel_ { get; set; }

        public ScenarioInfoResultView()
        {
            InitializeComponent();
            // The exporters log through 004's output pane, whose scroll needs its log view.
            logGrid_.Children.Add(ScenarioGenerator.MainWindow.OutputViewModel_.log_view());
        }

        public void read_result(ScenarioInfoResult scenario_result)
        {
            ViewModel_ = scenario_result;
            mainGrid_.DataContext = scenario_result;
            summaryView_.DataContext = scenario_result.ResultSummaryInfo_;
            fileListView_.ItemsSource = scenario_result.ResultInfoFileList_;
        }

        /// <summary>
        /// Reads the chosen data file, then its statistics per time step; the list is locked while
        /// they run so that no second read starts on the same file.
        /// </summary>
        private async void fileListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResultInfoFile file = fileListView_.SelectedItem as ResultInfoFile;
            if (file == null)
            {
                return;
            }

            fileListView_.IsEnabled = false;
            progressPanel_.DataContext = file;
            try
            {
                await file.async_read_file();
                await file.async_analysis();
                dataGrid_.Model = file;
                plot_.DataContext = file;
                exportPanel_.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("result data load error : " + ex.Message);
            }
            fileListView_.IsEnabled = true;
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            export_selected(false);
        }

        private void ExportAsButton_Click(object sender, RoutedEventArgs e)
        {
            export_selected(true);
        }

        private void export_selected(bool choose_file)
        {
            ResultInfoFile file = fileListView_.SelectedItem as ResultInfoFile;
            ResultExport export = exportCb_.SelectedItem as ResultExport;
            if (file == null || export == null)
            {
                MessageBox.Show("select results");
                return;
            }

            try
            {
                // The exporters write into ScenarioGenerator's export folder: make it this
                // repository's, the one the export-folder button opens.
                SystemVariable.ExportPath_ = MainViewModel.Settings_.ExportPath_;
                if (choose_file)
                {
                    export.export_as(file);
                }
                else
                {
                    export.export(file);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("export error : " + ex.Message);
            }
        }
    }
}
