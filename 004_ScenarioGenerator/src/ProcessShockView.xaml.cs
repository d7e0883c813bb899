/*
 * Holds a ProcessShock view model in a WPF user control; read_shock and the add-button handler
 * leave the control unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ProcessShockView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProcessShockView : UserControl
    {
        public ProcessShock ViewModel_
        {
            get; set;
        }

        public ProcessShockView()
        {
            InitializeComponent();
        }

        public void read_shock(ProcessShock processShock)
        {
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
        }

    }
}
