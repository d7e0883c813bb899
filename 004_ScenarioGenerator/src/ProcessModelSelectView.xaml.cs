/*
 * Shows a dialog that lists the process models from ProcessesSection_, minus any whose names
 * appear in Except_processNameList_, and tracks the one the user picks. Callers set both
 * properties, call initialize(), show the hosting window, then read SelectedProcessModel_ once
 * DialogResult comes back true.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ProcessModelSelectView.xaml 에 대한 상호 작용 논리
    /// </summary>
    public partial class ProcessModelSelectView : UserControl
    {
        public ProcessesSection ProcessesSection_ { get; set; }
        public List<string> Except_processNameList_ { get; set; }
        public ProcessModel SelectedProcessModel_ { get; set; }

        public ProcessModelSelectView()
        {
            InitializeComponent();

            Except_processNameList_ = new List<string>();
        }

        /// <summary>
        /// ProcessesSection_ must be set before this runs. Name exclusion uses exact,
        /// case-sensitive string matching. The first remaining model is preselected, so OK returns
        /// a model even if the user never clicks one.
        /// </summary>
        public void initialize()
        {
            var processList = ProcessesSection_.get_processModel();
            var selectableProcessList = new List<ProcessModel>();

            foreach(var processModel in processList)
            {
                if(Except_processNameList_.Contains(processModel.Name_) == false)
                {
                    selectableProcessList.Add(processModel);
                }
            }

            processModelListView_.ItemsSource = selectableProcessList;
            processModelListView_.SelectedIndex = 0;
            SelectedProcessModel_ = processModelListView_.SelectedItem as ProcessModel;
        }

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.Parent as System.Windows.Window).DialogResult = true;
            (this.Parent as System.Windows.Window).Close();
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.Parent as System.Windows.Window).DialogResult = false;
            (this.Parent as System.Windows.Window).Close();
        }

        /// <summary>
        /// A null selection is ignored, so SelectedProcessModel_ keeps the last real choice rather
        /// than going back to null.
        /// </summary>
        private void processModelListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var view = processModelListView_.SelectedItem as ProcessModel;

            if(view != null)
            {
                SelectedProcessModel_ = view;
            }
            
        }
    }
}
