using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Picks the scenarios to generate; Generate closes the host window with DialogResult true.
    /// </summary>
    public partial class RunPopUpView : UserControl
    {
        /// <summary>
        /// Size the host window is given.
        /// </summary>
        public static double Width_ = 400;
        public static double Height_ = 400;

        public RunPopUpViewModel ViewModel_ { get; set; }

        public RunPopUpView()
        {
            InitializeComponent();
        }

        public void read_vm(RunPopUpViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            // The grid's rows are the view model's ScenarioGenInfo objects.
            scenarioDataGrid_.ItemsSource = ViewModel_.ScenarioGenInfoList_;
        }

        /// <summary>
        /// Parent must be the host Window.
        /// </summary>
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
