/*
 * Lets the user choose a scenario record in a dialog. setViewModel must be called first, since it
 * binds the list to DAOList_. Each record the user selects is written to the view model's
 * SelectedDAO_, and OK or Cancel close the parent window with DialogResult true or false.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// OpenScenarioView.xaml の相互作用ロジック
    /// </summary>
    public partial class OpenScenarioView : UserControl
    {
        public OpenScenarioViewModel ViewModel_ { get; set; }

        public OpenScenarioView()
        {
            InitializeComponent();
        }

        public void setViewModel(OpenScenarioViewModel viewModel)
        {
            ViewModel_ = viewModel;
            scenarioListView_.ItemsSource = ViewModel_.DAOList_;
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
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

        private void scenarioListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, or an item of another type, leaves the previous SelectedDAO_
            // unchanged.
            var dao = scenarioListView_.SelectedItem as DatabaseLayer.clsSCENARIO_GEN_TXT_TB;
            if ( dao != null )
                ViewModel_.SelectedDAO_ = dao;
        }
    }
}
