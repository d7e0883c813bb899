/*
 * Code-behind for a panel that lists parameter rows in one grid. read_parameter stores the view
 * model and binds the grid. Selecting a row copies it into the view model's
 * SelectedParameterData_, so read_parameter must run before any selection.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CIR1FModelParameterView.xaml
    /// </summary>
    public partial class CIR1FModelParameterView : System.Windows.Controls.UserControl
    {
        public CIR1FModelParameter ViewModel_ { get; set; }
        
        public CIR1FModelParameterView() {
            InitializeComponent();
        }
        public void read_parameter(CIR1FModelParameter parameter)
        {
            ViewModel_ = parameter;

            this.parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;

        }
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows are labelled from 1, since GetIndex counts from 0.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CIR1FModelParameter.CIR1FModelParameterData selecteddata = this.parameterDataGrid_.SelectedItem as CIR1FModelParameter.CIR1FModelParameterData;
            // A cleared selection gives null and leaves the previously selected data in place.
            if (selecteddata != null)
            {
                this.ViewModel_.SelectedParameterData_ = selecteddata;
            }
        }
    }
}
