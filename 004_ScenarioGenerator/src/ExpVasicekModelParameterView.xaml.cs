/*
 * Code-behind for a WPF control that lists a parameter object's rows in a grid and reports the
 * user's row choice back to that object. read_parameter stores the object in ViewModel_ and binds
 * the grid to ParameterDataList_; the selection handler then writes the chosen row into
 * SelectedParameterData_, so it expects read_parameter to have run first.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class ExpVasicekModelParameterView : UserControl
    {
        public ExpVasicekModelParameter ViewModel_ { get; set; }

        public ExpVasicekModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(ExpVasicekModelParameter parameter)
        {
            this.ViewModel_ = parameter;

            parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ExpVasicekModelParameter.ExpVasicekModelParameterData row = this.parameterDataGrid_.SelectedItem as ExpVasicekModelParameter.ExpVasicekModelParameterData;
            // The as-cast gives null when the selection is cleared or the item has another type;
            // the previous SelectedParameterData_ is then kept.
            if (row != null)
            {
                this.ViewModel_.SelectedParameterData_ = row;
            }
        }
    }
}
