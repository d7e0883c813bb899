/*
 * Code-behind for a WPF control that shows reference dates, risk-free and dividend curves, and a
 * volatility surface in separate grids. read_parameter stores the parameter object and binds every
 * grid to its collections. Picking a date calls load_date and then rebuilds the surface grid's
 * columns from VolSurface_.Tenors_, because the number of tenor columns can differ between
 * surfaces while the row type stays the same.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    public partial class GBMLocalVolModelParameterView : UserControl
    {
        public GBMLocalVolModelParameter ViewModel_ { get; set; }

        public GBMLocalVolModelParameterView()
        {
            InitializeComponent();
        }
        public void read_parameter(GBMLocalVolModelParameter parameter)
        {
            this.ViewModel_ = parameter;

            dateDataGrid_.ItemsSource = parameter.RefDateList_;

            rfcurveDataGrid_.ItemsSource = this.ViewModel_.RfCurve_.YieldTsCurveData_;
            divcurveDataGrid_.ItemsSource = this.ViewModel_.DivCurve_.YieldTsCurveData_;

            sigmacurveDataGrid_.ItemsSource = this.ViewModel_.VolSurface_.VolTsSurfaceData_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? date = this.dateDataGrid_.SelectedItem as DateTime?;
            if (date != null)
            {
                this.ViewModel_.load_date(date.Value);


                // Columns are rebuilt after load_date so that they match the tenors of the surface
                // that was just loaded.
                this.sigmacurveDataGrid_column_refresh(this.ViewModel_.VolSurface_.Tenors_);
            }
        }
        /// <summary>
        /// Builds one Strike column plus one column per tenor. For tenors "1y" and "5y" this gives
        /// columns Strike, 1Y bound to Volatilities_[0] and 5Y bound to Volatilities_[1].
        /// </summary>
        private void sigmacurveDataGrid_column_refresh(List<String> tenors)
        {
            // Clearing first stops columns from an earlier surface from piling up next to the new
            // ones.
            this.sigmacurveDataGrid_.Columns.Clear();

            this.sigmacurveDataGrid_.Columns.Add(new DataGridTextColumn() { Header = "Strike", Binding = new Binding("Strike_") });
            for (int i = 0; i < tenors.Count; i++)
            {
                // The tenor's position i becomes the index into each row's Volatilities_, so tenor
                // order must match the order of the volatility values.
                this.sigmacurveDataGrid_.Columns.Add(new DataGridTextColumn() { Header = tenors[i].ToUpper(), Binding = new Binding("Volatilities_[" + i + "]") });
            }
        }
    }
}
