/*
 * Code-behind for a Heston parameter view. read_parameter keeps the parameter object and binds the
 * date list and the RfCurve_ and DivCurve_ data to their controls, without setting a DataContext.
 * Selecting a DateTime in dateListView_ passes it to the kept object's load_date, and a null or
 * non-date selection is ignored.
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
    /// HestonModelParameterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HestonModelParameterView : UserControl
    {
        public HestonModelParameter ViewModel_
        {
            get; set;
        }

        public HestonModelParameterView()
        {
            InitializeComponent();
        }

        public void read_parameter(HestonModelParameter parameter)
        {
            ViewModel_ = parameter;

            dateListView_.ItemsSource = parameter.RefDateList_;
            rfcurveDataGrid_.ItemsSource = ViewModel_.RfCurve_.YieldTsCurveData_;
            divcurveDataGrid_.ItemsSource = ViewModel_.DivCurve_.YieldTsCurveData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The first row (index 0) is labelled "1".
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
