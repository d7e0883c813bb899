/*
 * Code-behind for a Vasicek parameter view that lists the parameter object's ParameterDataList_ in
 * a single grid. Selecting a row does not load a date. Instead it writes the chosen
 * VasicekModelParameterData entry into SelectedParameterData_ on the stored object.
 */
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using OxyPlot;
using OxyPlot.Series;

namespace ScenarioGenerator
{
    /// <summary>
    /// VasicekModelParameterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VasicekModelParameterView : UserControl
    {
        public VasicekModelParameter ViewModel_
        {
            get; set;
        }

        public VasicekModelParameterView()
        {
            InitializeComponent();
        }

        public void read_parameter(VasicekModelParameter parameter)
        {
            ViewModel_ = parameter;
            parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, as after the list is cleared, fails the type check, so the
            // previous SelectedParameterData_ stays in place.
            if (parameterDataGrid_.SelectedItem is VasicekModelParameter.VasicekModelParameterData selected_data)
            {
                ViewModel_.SelectedParameterData_ = selected_data;
            }
        }
    }
}
