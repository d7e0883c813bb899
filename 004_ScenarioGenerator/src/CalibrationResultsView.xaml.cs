/*
 * Binds to a CalibrationResultsViewModel through read_result. Picking a file loads it through the
 * view model, lists its iterations and rebuilds the parameter panel. Picking an iteration writes
 * that iteration's JSON into the same parameter data and rebuilds the panel again. OK is enabled
 * once a file loads without an exception.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The calibration results of a model: pick a result file, then one of its iterations; OK
    /// closes the host window with DialogResult true so the chosen values are taken.
    /// </summary>
    public partial class CalibrationResultsView : UserControl
    {
        public static double WindowWidth_ = 900;
        public static double WindowHeight_ = 500;

        public CalibrationResultsViewModel ViewModel_ { get; set; }

        public CalibrationResultsView()
        {
            InitializeComponent();
        }

        public void read_result(CalibrationResultsViewModel vm)
        {
            ViewModel_ = vm;
            // mainGrid_ bindings read from the view model, while the file list is given its
            // collection directly.
            mainGrid_.DataContext = ViewModel_;
            resultFileListView_.ItemsSource = ViewModel_.CalibrationResultList_;
        }

        private void resultFileListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CalibrationResultFile cr = resultFileListView_.SelectedItem as CalibrationResultFile;
            // A cleared selection is ignored, and the current panel stays.
            if (cr == null)
                return;
            // If loading throws, the exception goes to the output pane, and the grid, the panel
            // and OK are not touched.
            try
            {
                ViewModel_.load_calibration_result(cr);
                iterationDataGrid_.ItemsSource = cr.IterationResultDataList_;
                parameterGrid_.Children.Clear();
                parameterGrid_.Children.Add(ViewModel_.CalibrationParameterData_.view());
                okBtn_.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MainWindow.OutputViewModel_.addException(ex);
            }
        }

        private void iterationDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CalibrationResultFile.IterationResult itr = iterationDataGrid_.SelectedItem as CalibrationResultFile.IterationResult;
            if (itr == null)
                return;
            // This overwrites the values the file load put into the shared parameter data. The
            // panel is rebuilt so that it shows the iteration just picked.
            ViewModel_.CalibrationParameterData_.load_iterationresult_from_json(itr.JsonData_);
            parameterGrid_.Children.Clear();
            parameterGrid_.Children.Add(ViewModel_.CalibrationParameterData_.view());
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
