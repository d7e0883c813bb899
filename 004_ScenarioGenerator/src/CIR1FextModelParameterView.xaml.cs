/*
 * Code-behind for a panel that binds reference dates and one fitting curve to data grids.
 * read_parameter stores the view model and sets both item sources. It must run before a date is
 * picked, because the selection handler passes the chosen date to the view model's load_date.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CIR1FextModelParameterView.xaml
    /// </summary>
    public partial class CIR1FExtModelParameterView : System.Windows.Controls.UserControl
    {
        public CIR1FExtModelParameter ViewModel_ { get; set; }
        
        public CIR1FExtModelParameterView() {
            InitializeComponent();
        }
        public void read_parameter(CIR1FExtModelParameter parameter)
        {
            ViewModel_ = parameter;
            dateDataGrid_.ItemsSource = parameter.RefDateList_;
            
            this.fittingcurveDataGrid_.ItemsSource = ViewModel_.FittingCurve_.YieldTsCurveData_;
            
        }
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? dt = this.dateDataGrid_.SelectedItem as DateTime?;
            // Skipped when the selection is cleared or is not a DateTime.
            if (dt != null)
            {
                this.ViewModel_.load_date((DateTime)dt);
            }
        }
    }
}
