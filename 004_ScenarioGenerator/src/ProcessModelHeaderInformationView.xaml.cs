/*
 * Shows a ProcessModel's header fields and lets the user either load its parameters through a
 * modal window or trigger a test generation. read_processmodel must run before either button is
 * clicked, because both handlers call into ViewModel_ and the grid's bindings use it as their
 * DataContext.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ProcessModelHeaderInformationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProcessModelHeaderInformationView : UserControl
    {
        public ProcessModel ViewModel_ { get; set; }
        public ProcessModelHeaderInformationView()
        {
            InitializeComponent();
        }

        public void read_processmodel(ProcessModel pm)
        {
            ViewModel_ = pm;
            this.mainGrid_.DataContext = ViewModel_;
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            // The same ModelParameter instance is passed to the dialog's view model and, when the
            // dialog returns true, handed back to setParameter, so edits made in the dialog reach
            // the model only on acceptance.
            ModelParameter mp = ViewModel_.get_parameter();

            MahApps.Metro.Controls.MetroWindow mw = new MahApps.Metro.Controls.MetroWindow();
            mw.Title = $"{mp.ModelType_} Parameter Load";
            mw.Width = mp.Width_;
            mw.Height = mp.Height_;
            mw.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            mw.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            mw.BorderThickness = new Thickness(1.0);

            WindowPositionHelper.center_position(App.Current.MainWindow, mw);
            WindowEffectHelper.popup_effect(App.Current.MainWindow);

            FileUserDataViewModel fvm = new FileUserDataViewModel(mp);
            fvm.file_userdatalist_load();

            mw.Content = fvm.view();

            WindowEffectHelper.popup_effect(App.Current.MainWindow);
            if (mw.ShowDialog() == true)
            {
                ViewModel_.setParameter(mp);
            }
            // The popup effect on the main window is cleared whatever the dialog result was.
            WindowEffectHelper.popup_effect_clear(App.Current.MainWindow);
        }

        private void TestGenerateButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.test_generate();
        }


    }
}
