/*
 * Shows a shock calculation result as a tree of processes, a list of each process's result data,
 * and a grid of values. read_shocked_result binds the view model and adds T_Count_ + 1 value
 * columns to the grid. Selecting a process checks that its results exist before listing its data
 * items. Selecting an item reads its stored range and shows the rows in the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ShockedResultResultView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ShockedResultResultView : UserControl
    {
        public ScenarioShockResult ViewModel_
        {
            get; set;
        }

        public ShockedResultResultView()
        {
            InitializeComponent();
        }

        public void read_shocked_result(ScenarioShockResult scenarioShockResult)
        {
            ViewModel_ = scenarioShockResult;
            this.mainGrid_.DataContext = ViewModel_;

            // With T_Count_ = 2, this adds columns headed "0", "1" and "2", bound to Values_[0] to
            // Values_[2].
            scenarioListDataView_dynamic_columns(ViewModel_.T_Count_);
        }

        private void processListTreeView__SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ProcessCalculationResult selected_process_result = processListTreeView_.SelectedItem as ProcessCalculationResult;
            if (selected_process_result != null)
            {
                try
                {
                    // If the existence check throws, the error text is shown and the scenario list
                    // keeps its previous items.
                    selected_process_result.checkResultExist();
                    scenarioListView_.ItemsSource = selected_process_result.ProcessCalculationResultData_;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Result Load Error", MessageBoxButton.OK);
                }
            }
        }

        private void scenarioListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grid is cleared first, so deselecting, or selecting an item that is not
            // IReadResultData, leaves it empty instead of showing the old rows.
            this.scenarioListDataView_.ItemsSource = null;
            IReadResultData selected_file = scenarioListView_.SelectedItem as IReadResultData;
            if (selected_file != null)
            {
                // Only the range from StartPos_ to EndPos_ is read, and this finishes before
                // DataList_ is bound to the grid.
                selected_file.read_stream(selected_file.StartPos_, selected_file.EndPos_);
                scenarioListDataView_.ItemsSource = selected_file.DataList_;
            }
        }

        private void scenarioListDataView_dynamic_columns(int t_count)
        {
            // The loop includes t_count itself, so there is one more column than T_Count_. New
            // columns are added after any the grid already has.
            for (int i = 0; i < t_count + 1; i++)
            {
                this.scenarioListDataView_.Columns.Add(new DataGridTextColumn() { Header = i.ToString(), Binding = new System.Windows.Data.Binding("Values_[" + i + "]") });
            }
        }
    }
}
