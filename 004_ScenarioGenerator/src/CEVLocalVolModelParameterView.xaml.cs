/*
 * Code-behind for a parameter panel that shows reference dates, two yield curves and a volatility
 * surface in data grids. read_parameter stores the view model and binds each grid, and it must run
 * before any date is picked, because the selection handler calls into ViewModel_. Picking a date
 * makes the view model load it, then rebuilds the surface grid's columns from the tenors it
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVLocalVolModelParameterView.xaml
    /// </summary>
    public partial class CEVLocalVolModelParameterView : System.Windows.Controls.UserControl
    {
        public CEVLocalVolModelParameter ViewModel_ { get; set; }
        
        public CEVLocalVolModelParameterView() {
            InitializeComponent();
        }
        public void read_parameter(CEVLocalVolModelParameter parameter)
        {
            ViewModel_ = parameter;

            this.dateDataGrid_.ItemsSource = parameter.RefDateList_;

            this.rfcurveDataGrid_.ItemsSource = ViewModel_.RfCurve_.YieldTsCurveData_;
            this.divcurveDataGrid_.ItemsSource = ViewModel_.DivCurve_.YieldTsCurveData_;
            this.sigmacurveDataGrid_.ItemsSource = ViewModel_.VolSurface_.VolTsSurfaceData_;

        }
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex counts from zero, so the first row is labelled 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? dt = this.dateDataGrid_.SelectedItem as DateTime?;
            if (dt != null)
            {
                this.ViewModel_.load_date((DateTime)dt);
                // Tenors are read after load_date, so the columns match the newly loaded date.
                sigmacurveDataGrid_column_refresh(this.ViewModel_.VolSurface_.Tenors_);
            }
        }
        private void sigmacurveDataGrid_column_refresh(List<string> tenors)
        {
            // Clearing first keeps columns from piling up on each new date. For example, tenors 1m
            // and 3m give the columns Strike, 1M and 3M, bound to Volatilities_[0] and
            // Volatilities_[1].
            sigmacurveDataGrid_.Columns.Clear();
            sigmacurveDataGrid_.Columns.Add(new DataGridTextColumn() { Header = "Strike", Binding = new System.Windows.Data.Binding("Strike_") });

            for (int i = 0; i < tenors.Count; i++)
                sigmacurveDataGrid_.Columns.Add(new DataGridTextColumn() { Header = tenors[i].ToUpper(), Binding = new System.Windows.Data.Binding("Volatilities_[" + i.ToString() + "]") });


        }
    }
}
