/*
 * Code-behind for an HW1F parameter view. read_parameter stores the parameter object and makes it
 * the DataContext of mainGrid_, so XAML bindings inside that grid resolve against it. It then
 * feeds the date list and the FittingCurve_, AlphaCurve_ and SigmaCurve_ data to their controls.
 * Choosing a date in dateListView_ calls load_date on the stored object, so read_parameter must
 * run first.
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
    /// HW1FModelParameterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HW1FModelParameterView : UserControl
    {
        public HW1FModelParameter ViewModel_
        {
            get; set;
        }

        public HW1FModelParameterView()
        {
            InitializeComponent();
        }

        public void read_parameter(HW1FModelParameter parameter)
        {
            ViewModel_ = parameter;
            mainGrid_.DataContext = ViewModel_;

            dateListView_.ItemsSource = parameter.RefDateList_;
            fittingcurveDataGrid_.ItemsSource = ViewModel_.FittingCurve_.YieldTsCurveData_;
            alphacurveDataGrid_.ItemsSource = ViewModel_.AlphaCurve_.ParaTsCurveData_;
            sigmacurveDataGrid_.ItemsSource = ViewModel_.SigmaCurve_.ParaTsCurveData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows 1-based row numbers, because GetIndex returns 0 for the first row.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dateListView_.SelectedItem is DateTime load_date)
            {
                ViewModel_.load_date(load_date);
            }
        }
    }
}
