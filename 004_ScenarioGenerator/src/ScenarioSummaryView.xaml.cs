/*
 * Shows the scenario list of a ScenarioGeneratorViewModel and forwards add and remove button
 * clicks to it. setViewModel must run before either button is used.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class ScenarioSummaryView : UserControl
    {
        public ScenarioGeneratorViewModel ViewModel_
        {
            get; set;
        }
        public ScenarioSummaryView()
        {
            this.InitializeComponent();
        }

        public void setViewModel(ScenarioGeneratorViewModel vm)
        {
            ViewModel_ = vm;
            this.mainGrid_.DataContext = ViewModel_;

            // The list is bound directly to the view model's collection, so updates appear only if
            // that collection notifies changes.
            this.scenarioLIstView_.ItemsSource = ViewModel_.ScenarioInfoList_;
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.addNewScenarioInfo();
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // The cast gives null when nothing is selected, and that null is still passed on to
            // removeScenarioInfo.
            var info = scenarioLIstView_.SelectedItem as ScenarioInfo;
            ViewModel_.removeScenarioInfo(info);
        }
    }
}
