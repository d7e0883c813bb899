/*
 * Code-behind for a WPF control that binds a parameter object's ParameterDataList_ to a grid and
 * copies the selected row into its SelectedParameterData_. read_parameter must run first, because
 * the selection handler writes through ViewModel_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class GBMConstModelParameterView : UserControl
    {
        public GBMConstModelParameter ViewModel_ { get; set; }

        public GBMConstModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(GBMConstModelParameter parameter)
        {
            this.ViewModel_ = parameter;

            parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The zero-based row index is shifted by one, so headers run 1, 2, 3.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GBMConstModelParameter.GBMConstModelParameterData row = this.parameterDataGrid_.SelectedItem as GBMConstModelParameter.GBMConstModelParameterData;
            // A cleared selection or an item of another type gives null here, and the stored
            // selection is left unchanged.
            if (row != null)
            {
                this.ViewModel_.SelectedParameterData_ = row;
            }
        }
    }
}
