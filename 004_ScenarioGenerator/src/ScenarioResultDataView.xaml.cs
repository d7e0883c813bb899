/*
 * Shows the results of one process calculation: read_scenarioResult binds the main grid to a
 * ProcessCalculationResult and adds one data-grid column per time point, and picking an entry in
 * the list view loads that entry's rows into the data grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ScenarioGenerator
{
    /// <summary>
    /// ScenarioResultDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ScenarioResultDataView : UserControl
    {
        public ProcessCalculationResult ViewModel_ { get; set; }
        public ScenarioResultDataView()
        {
            InitializeComponent();
        }
        public void read_scenarioResult(ProcessCalculationResult viewModel)
        {
            ViewModel_ = viewModel;
            mainGrid_.DataContext = ViewModel_;
            scenarioListDataView_dynamic_columns(viewModel.T_Count_);
        }
        private void scenarioListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grid is unbound first so it stays empty when the selection is cleared or the
            // selected item is not a ProcessCalculationResultData.
            scenarioListDataView_.ItemsSource = null;
            var selectItem = scenarioListView_.SelectedItem as ProcessCalculationResult.ProcessCalculationResultData;
            if (selectItem != null)
            {
                // read_stream is called with the item's own StartPos_ and EndPos_ before DataList_
                // is bound, and this happens again each time the item is selected.
                selectItem.read_stream(selectItem.StartPos_, selectItem.EndPos_);
                scenarioListDataView_.ItemsSource = selectItem.DataList_;
            }
        }

        private void scenarioListDataView_dynamic_columns(int t_count)
        {
            for (int i = 0; i < t_count + 1; i++)
            {
                // Column i shows Values_[i], one per time point. For example, a T_Count_ of 3
                // gives columns headed 0, 1, 2 and 3.
                DataGridTextColumn col = new DataGridTextColumn() 
                { 
                    Header = i.ToString(), 
                    Binding = new System.Windows.Data.Binding("Values_[" + i + "]") 
                };
                scenarioListDataView_.Columns.Add(col);
            }
        }

        private void scenarioListDataView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
