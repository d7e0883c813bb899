/*
 * Tab that shows a process list and, beside it, the detail view of the selected process.
 * setViewModel puts the section's own view into listGrid_ and subscribes to that list's selection
 * changes. Each change then replaces detailGrid_'s content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator

{
    public partial class ProcessesTabView : UserControl, ISetViewModel<ProcessesSection>
    {
        public ProcessesSection ViewModel_ { get; set; }
        public ProcessesTabView()
        {
            InitializeComponent();
        }
 
        public void setViewModel(ProcessesSection vm)
        {
            ViewModel_ = vm;
            // Clearing first keeps repeated setViewModel calls from stacking list views in the
            // grid.
            listGrid_.Children.Clear();
            ProcessesSectionView sampleUserControl = vm.view() as ProcessesSectionView;
            sampleUserControl.processesInfoListView_.SelectionChanged += processesInfoListView__SelectionChanged;
            listGrid_.Children.Add(sampleUserControl);

            

        }

        private void processesInfoListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly added item is used; a pure deselection or a non-ProcessModel
            // item leaves detailGrid_ empty.
            ProcessModel selectItemProcessModel = e.AddedItems.Count > 0 ? e.AddedItems[0] as ProcessModel : null;
            detailGrid_.Children.Clear();
            if (selectItemProcessModel != null)
                detailGrid_.Children.Add(selectItemProcessModel.view());
        }
    }
}
