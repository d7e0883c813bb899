/*
 * Code-behind for a WPF control that shows a parameter object's reference dates and its fitting
 * curve data in two grids. read_parameter stores the object and binds both grids. Picking a date
 * calls load_date on that object.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class G2ExtModelParameterView : UserControl
    {
        public G2ExtModelParameter ViewModel_ { get; set; }

        public G2ExtModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(G2ExtModelParameter parameter)
        {
            this.ViewModel_ = parameter;

            dateDataGrid_.ItemsSource = parameter.RefDateList_;

            // The grid holds this collection instance, so later changes appear only if they are
            // made to this same collection and not to a replacement.
            fittingcurveDataGrid_.ItemsSource = this.ViewModel_.FittingCurve_.YieldTsCurveData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast to DateTime? yields null when nothing is selected or the item is not a
            // date, and load_date is then skipped.
            DateTime? date = this.dateDataGrid_.SelectedItem as DateTime?;
            if (date != null)
            {
                this.ViewModel_.load_date(date.Value);
            }
        }
    }
}
