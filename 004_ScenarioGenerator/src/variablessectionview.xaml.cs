/*
 * Shows a variables section as an editable list. read_variables binds the grid to the section and
 * fills the list, and it must run before either handler does, because both use ViewModel_.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// VariablesSectionView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VariablesSectionView : UserControl
    {
        public VariablesSection ViewModel_ { get; set; }

        public VariablesSectionView()
        {
            InitializeComponent();
        }



        public void read_variables(VariablesSection variablesSection)
        {
            this.ViewModel_ = variablesSection;

            mainGrid_.DataContext = ViewModel_;

            variablesInfoListView_.ItemsSource = ViewModel_.get_variables();
        }

        private void RemoveVariableButton_Click(object sender, RoutedEventArgs e)
        {
            var vm = variablesInfoListView_.SelectedItem as Variable;
            // With no row selected, or a selection that is not a Variable, the click does nothing.
            if( vm != null )
            {
                ViewModel_.remove_variable(vm);
                // Re-reads the list after removal, then refreshes its default view so the display
                // redraws even if the same collection instance comes back.
                variablesInfoListView_.ItemsSource = ViewModel_.get_variables();
                var view = System.Windows.Data.CollectionViewSource.GetDefaultView(variablesInfoListView_.ItemsSource);
                view.Refresh();

            }
        }

        private void variablesInfoListView__PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = variablesInfoListView_.SelectedItem as Variable;
            if( vm != null )
            {
                // A double-click only flags the selected variable.
                vm.IsSelected_ = true;
            }

        }
    }
}
