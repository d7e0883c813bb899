/*
 * Shows one scenario's result info and lets the user load, view and export individual result data
 * files. read_result binds the view model to the main grid, the file list and the summary panel,
 * and resets both progress bars. Selecting a file in the list reads it and then analyses it
 * asynchronously. Once both succeed, the file becomes the data grid's model and the plot's
 * context, and the export controls are enabled. Export and Export As hand the selected file to the
 * format chosen in the combo box. The column builders make one text column per time grid point
 * from 0 to TimeGrid_ inclusive.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Series;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Data;
namespace ScenarioGenerator
{
    /// <summary>
    /// ScenarioInfoResultView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ScenarioInfoResultView : UserControl
    {
        public ScenarioInfoResult ViewModel_
        {
            get; set;
        }

        public ScenarioInfoResultView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this before any file is selected or the folder icon is clicked, because the
        /// not-found path and the icon handler both use ViewModel_.
        /// </summary>
        public void read_result(ScenarioInfoResult scenario_result)
        {
            ViewModel_ = scenario_result;
            mainGrid_.DataContext = ViewModel_;

            resultDataFileListView_.ItemsSource = scenario_result.ResultInfoFileList_;

            genInfoView_.DataContext = scenario_result.ResultSummaryInfo_;

            // Both bars return to 0 so progress from a previously shown result does not carry
            // over.
            dataProgressBar_.Value = 0;
            analysisProgressBar_.Value = 0;
        }

        /// <summary>
        /// The list is disabled during the awaits so a second selection cannot start another read
        /// and analysis at the same time; it is enabled again when the load ends, failed or not.
        /// </summary>
        private async void resultDataFileListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResultInfoFile selected_file_info = resultDataFileListView_.SelectedItem as ResultInfoFile;

            if(selected_file_info!=null)
            {
                try
                {
                    resultDataFileListView_.IsEnabled = false;
                    // Pointing the panel at this file makes its bindings follow the file while it
                    // is read and analysed.
                    progressPanel_.DataContext = selected_file_info;
                    await selected_file_info.async_read_file();

                    // Analysis starts only after the read has completed. If either step throws,
                    // the grid, plot and export controls keep whatever state they had before.
                    await selected_file_info.async_analysis();

                    resultDataFileListView_.IsEnabled = true;
                    
                    // The grid and the plot both take the file object itself, not a copy of its
                    // values.
                    fdgrid_.Model = selected_file_info;

                    plot_.DataContext = selected_file_info;
                    exportCb_.IsEnabled = true;
                    exportBtn_.IsEnabled = true;
                    exportAsBtn_.IsEnabled = true;
                }
                catch(System.IO.FileNotFoundException fnfe)
                {
                    // When the data file is missing, the view model reloads from its result info
                    // file and the missing file's name is logged.
                    ViewModel_.load_from_resultinfofile();
                    MainWindow.OutputViewModel_.addOutput("result data file not found : " + fnfe.FileName);
                }
                catch (Exception ex)
                {
                    // Any other failure only logs a generic message. The return still passes
                    // through finally, so the list is enabled again.
                    MainWindow.OutputViewModel_.addOutput("result data load error.");
                    return;
                }
                finally
                {
                    resultDataFileListView_.IsEnabled = true;
                }
                
            }
        }

        /// <summary>
        /// Builds the same columns as build_column2 but adds each one inside an awaited Task.Run.
        /// Each column's binding index and header come from the loop counter.
        /// </summary>
        private async Task<ObservableCollection<DataGridColumn>> build_column()
        {
            int t_grid = ViewModel_.ResultSummaryInfo_.TimeGrid_;

            ObservableCollection<DataGridColumn> colums = new ObservableCollection<DataGridColumn>();


            // The bound is inclusive: with TimeGrid_ = 3 the loop makes four columns, headed "0"
            // to "3" and bound to Values_[0] to Values_[3].
            for (int i = 0; i < t_grid + 1; i++)
            {
                await Task.Run(() =>
                {
                    colums.Add(new DataGridTextColumn()
                    {
                        Header = i.ToString(),
                        Width = 60,
                        Binding = new Binding("Values_[" + i + "]") { StringFormat = "{0:F4}" }
                    });
                });


            }

            return colums;
        }

        /// <summary>
        /// Synchronous version that returns the columns directly, one for each index from 0 to
        /// TimeGrid_.
        /// </summary>
        private ObservableCollection<DataGridColumn> build_column2()
        {
            int t_grid = ViewModel_.ResultSummaryInfo_.TimeGrid_;

            ObservableCollection<DataGridColumn> colums = new ObservableCollection<DataGridColumn>();

            for (int i = 0; i < t_grid + 1; i++)
            {
                    colums.Add(new DataGridTextColumn()
                    {
                        Header = i.ToString(),
                        Width = 60,
                        Binding = new Binding("Values_[" + i + "]") { StringFormat = "{0:F4}" }
                    });
            }

            return colums;
        }

        /// <summary>
        /// Both checks run before anything is exported. A missing file or a missing format shows a
        /// message box and exports nothing.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            ResultInfoFile selected_file_info = resultDataFileListView_.SelectedItem as ResultInfoFile;
            if(selected_file_info == null)
            {
                MessageBox.Show("select results");
                return;
            }

            MainWindow.OutputViewModel_.addOutput("now export....");

            // The export button is enabled only after a successful load, so a file is selected;
            // an export format may still be unchosen.
            ResultExport export = exportCb_.SelectedItem as ResultExport;
            if (export == null)
            {
                MessageBox.Show("select export");
                return;
            }
            export.export(selected_file_info);
            
        }

        private void ExportAsButton_Click(object sender, RoutedEventArgs e)
        {
            ResultInfoFile selected_file_info = resultDataFileListView_.SelectedItem as ResultInfoFile;
            if (selected_file_info == null)
            {
                MessageBox.Show("select results");
                return;
            }

            MainWindow.OutputViewModel_.addOutput("now export as....");

            ResultExport export = exportCb_.SelectedItem as ResultExport;
            if (export == null)
            {
                MessageBox.Show("select export");
                return;
            }
            // Export As differs from Export only in calling export_as on the chosen format.
            export.export_as(selected_file_info);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PackIconFontAwesome_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the folder icon runs the view model's open-folder command with a null
            // parameter.
            ViewModel_.OpenResultFolderCommand_.Execute(null);
        }
    }
}
