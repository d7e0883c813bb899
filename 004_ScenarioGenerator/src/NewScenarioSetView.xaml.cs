/*
 * Lets the user pick a scenario set template from a list shown in a dialog window. The chosen item
 * is stored on the view model, and OK or Cancel closes the hosting window with a matching
 * DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using DatabaseLayer;

namespace ScenarioGenerator
{
    /// <summary>
    /// NewScenarioSetView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NewScenarioSetView : UserControl
    {
        public NewScenarioSetViewModel ViewModel_ { get; set; }

        public NewScenarioSetView()
        {
            InitializeComponent();
        }

        public void setViewModel(NewScenarioSetViewModel viewModel)
        {
            ViewModel_ = viewModel;
            // The list shows the view model's DAOList_ directly, so setViewModel must be called
            // before the list can show anything.
            scenarioSetListView_.ItemsSource = ViewModel_.DAOList_;
        }


        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Parent must be the Window itself; the cast fails if the control is nested inside another
        /// element.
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

        private void scenarioSetListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection leaves SelectedDAO_ at its last value instead of setting it
            // to null.
            if (scenarioSetListView_.SelectedItem as clsSCENARIO_SET_TEMPLATE_INFO_TB != null)
                ViewModel_.SelectedDAO_ = (clsSCENARIO_SET_TEMPLATE_INFO_TB)scenarioSetListView_.SelectedItem;
        }
    }
}
