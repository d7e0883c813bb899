/*
 * Opens a modal upload window built from XenUploadViewModel, centred over the main window, and
 * dims the main window while the dialog is open. The upload runs only if the dialog closes with
 * DialogResult true, and only after the window is already gone. Any exception from the upload is
 * reported in the output panel rather than passed on, so the effect on the main window is always
 * cleared.
 */
using InstrumentMx;

namespace ScenarioGenerator
{
    public class XenUploadCommand : System.Windows.Input.ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public XenUploadCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public string GenerateTarget_ { get; set; }

        public event System.EventHandler CanExecuteChanged
        {
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MahApps.Metro.Controls.MetroWindow window = new MahApps.Metro.Controls.MetroWindow();

            window.Title = "Lanvirel Model Upload";

            window.Width = XenUploadView.Width_;
            window.Height = XenUploadView.Height_;

            window.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            window.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            window.BorderThickness = new System.Windows.Thickness(1.0);

            WindowPositionHelper.center_position(System.Windows.Application.Current.MainWindow, window);
            WindowEffectHelper.popup_effect(System.Windows.Application.Current.MainWindow);

            var view = new XenUploadViewModel();
            window.Content = view.view();

            var result = window.ShowDialog();

            // The upload starts only on an accepted dialog; a false or null result, as with Cancel
            // or closing the window, skips it.
            if (result == true)
            {
                try
                {
                    view.upload();
                }
                catch (System.Exception ex)
                {
                    MainWindow.OutputViewModel_.addOutput("upload fail");
                    MainWindow.OutputViewModel_.addOutput(ex.Message);
                }
            }

            // This runs on success, failure and cancel alike, because the catch above handles
            // every System.Exception.
            WindowEffectHelper.popup_effect_clear(System.Windows.Application.Current.MainWindow);
        }
    }
}
