using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The processes of a scenario, with add and reorder buttons.
    /// </summary>
    public partial class ProcessesSectionView : UserControl
    {
        public ProcessesSection ViewModel_ { get; set; }

        public ProcessesSectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is a copy, so it is read again after each change.
        /// </summary>
        public void read_processes(ProcessesSection processesSection)
        {
            ViewModel_ = processesSection;
            mainGrid_.DataContext = ViewModel_;
            processesInfoListView_.ItemsSource = ViewModel_.get_processModel();
        }

        private void change_order(ChangeProcessModelOrderCommand.Type type)
        {
            ProcessModel pm = processesInfoListView_.SelectedItem as ProcessModel;
            if (pm == null)
                return;
            ViewModel_.change_order(pm, type);
            read_processes(ViewModel_);
            processesInfoListView_.SelectedItem = pm;
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            change_order(ChangeProcessModelOrderCommand.Type.Up);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            change_order(ChangeProcessModelOrderCommand.Type.Down);
        }
    }
}
