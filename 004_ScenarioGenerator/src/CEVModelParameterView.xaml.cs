/*
 * Code-behind for a parameter panel that binds reference dates, two yield curves and a volatility
 * curve to data grids. read_parameter must run first, because the date handler calls into the
 * stored ViewModel_. Picking a date hands it to the view model's load_date.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVModelParameterView.xaml
    /// </summary>
    public partial class CEVModelParameterView : System.Windows.Controls.UserControl
    {
        public CEVModelParameter ViewModel_ { get; set; }

        public CEVModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(CEVModelParameter parameter)
        {
            ViewModel_ = parameter;

            this.dateDataGrid_.ItemsSource = parameter.RefDateList_;

            this.rfcurveDataGrid_.ItemsSource = ViewModel_.RfCurve_.YieldTsCurveData_;
            this.divcurveDataGrid_.ItemsSource = ViewModel_.DivCurve_.YieldTsCurveData_;
            this.sigmacurveDataGrid_.ItemsSource = ViewModel_.VolCurve_.VolTsCurveData_;

        }
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast gives null when the selection is cleared or is not a DateTime, and the
            // call is then skipped.
            DateTime? dt = this.dateDataGrid_.SelectedItem as DateTime?;
            if (dt != null)
            {
                this.ViewModel_.load_date((DateTime)dt);
            }
        }
    }
}
