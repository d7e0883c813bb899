/*
 * Code-behind for a GK parameter view. read_parameter stores the given parameter object and points
 * four grids at its RefDateList_ and at the curve data of DomRfCurve_, ForRfCurve_ and VolCurve_.
 * Picking a date in dateDataGrid_ asks the stored object to load that date, so read_parameter must
 * run before any selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using OxyPlot;
using OxyPlot.Series;

namespace ScenarioGenerator
{
    /// <summary>
    /// GKModelParameterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GKModelParameterView : UserControl
    {
        public GKModelParameter ViewModel_
        {
            get; set;
        }

        public GKModelParameterView()
        {
            InitializeComponent();
        }

        public void read_parameter(GKModelParameter parameter)
        {
            ViewModel_ = parameter;

            dateDataGrid_.ItemsSource = parameter.RefDateList_;
            rfcurveDataGrid_.ItemsSource = ViewModel_.DomRfCurve_.YieldTsCurveData_;
            divcurveDataGrid_.ItemsSource = ViewModel_.ForRfCurve_.YieldTsCurveData_;
            sigmacurveDataGrid_.ItemsSource = ViewModel_.VolCurve_.VolTsCurveData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is 0 for the first row, so row headers start at "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null or non-DateTime selection fails the pattern match, so clearing the selection
            // loads nothing.
            if (dateDataGrid_.SelectedItem is DateTime load_date)
            {
                ViewModel_.load_date(load_date);
            }
        }
    }
}
