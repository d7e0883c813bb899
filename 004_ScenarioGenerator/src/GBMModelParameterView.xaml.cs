/*
 * Code-behind for a WPF control that shows reference dates, risk-free and dividend yield curves,
 * and a volatility curve in grids. read_parameter stores the parameter object and binds each grid
 * once. Selecting a date calls load_date on that object. Unlike the surface view, the column
 * layout stays fixed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class GBMModelParameterView : UserControl
    {
        public GBMModelParameter ViewModel_ { get; set; }

        public GBMModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(GBMModelParameter parameter)
        {
            this.ViewModel_ = parameter;

            dateDataGrid_.ItemsSource = parameter.RefDateList_;

            rfcurveDataGrid_.ItemsSource = this.ViewModel_.RfCurve_.YieldTsCurveData_;
            divcurveDataGrid_.ItemsSource = this.ViewModel_.DivCurve_.YieldTsCurveData_;

            sigmacurveDataGrid_.ItemsSource = this.ViewModel_.VolCurve_.VolTsCurveData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The header shows the one-based row number.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? date = this.dateDataGrid_.SelectedItem as DateTime?;
            // A null here means no date item is selected, so nothing is loaded.
            if (date != null)
            {
                this.ViewModel_.load_date(date.Value);
            }
        }
    }
}
