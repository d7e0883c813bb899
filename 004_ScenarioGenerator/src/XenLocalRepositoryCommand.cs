/*
 * Opens a modal local repository window, sized from XenLocalRepositoryView and styled like the
 * factory views, centred over the main window. The main window gets a popup effect while the
 * dialog is open. The effect is cleared after ShowDialog returns, and the dialog result is not
 * acted on.
 */
using InstrumentMx;

namespace ScenarioGenerator
{
    public class XenLocalRepositoryCommand : System.Windows.Input.ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public XenLocalRepositoryCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public string GenerateTarget_ { get; set; }

        /// <summary>
        /// Hooks into CommandManager.RequerySuggested so that WPF re-queries CanExecute at its
        /// usual times; here it always returns true.
        /// </summary>
        public event System.EventHandler CanExecuteChanged
        {
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MahApps.Metro.Controls.MetroWindow window = new MahApps.Metro.Controls.MetroWindow();

            window.Title = "Local Repository";

            window.Width = XenLocalRepositoryView.Width_;
            window.Height = XenLocalRepositoryView.Height_;

            window.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            window.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            window.BorderThickness = new System.Windows.Thickness(1.0);

            WindowPositionHelper.center_position(System.Windows.Application.Current.MainWindow, window);
            WindowEffectHelper.popup_effect(System.Windows.Application.Current.MainWindow);

            var view = new XenLocalRepositoryViewModel();
            window.Content = view.view();

            // ShowDialog blocks until the window closes, so the effect is cleared only after the
            // user has finished with it.
            var result = window.ShowDialog();

            WindowEffectHelper.popup_effect_clear(System.Windows.Application.Current.MainWindow);
        }
    }
}
