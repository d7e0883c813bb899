/*
 * A WPF user control that shows a calibration parameter object's curve data in a grid, with each
 * row header numbered from one. After read_para binds the data, headers are set as rows load and
 * reset whenever the grid's items change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalibrationParaTsCurveView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalibrationParaTsCurveView : UserControl
    {
        public CalibrationParaTsCurve ViewModel_ { get; set; }

        public CalibrationParaTsCurveView()
        {
            InitializeComponent();

            // Headers set at load time go stale after inserts or removals, so this handler
            // renumbers the rows on each change.
            tsDataGrid_.ItemContainerGenerator.ItemsChanged += new System.Windows.Controls.Primitives.ItemsChangedEventHandler(ItemContainerGenerator_ItemsChanged);
        }

        private void ItemContainerGenerator_ItemsChanged(Object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs e)
        {
            IEnumerable<DataGridRow> rowList = StaticMethodForView.FindVisualChildren<DataGridRow>(tsDataGrid_);
            foreach (var item in rowList)
            {
                // Zero-based index 0 shows as header "1".
                item.Header = (item.GetIndex() + 1).ToString();
            }
        }
        public void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void read_para(CalibrationParaTsCurve vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;

            // The grid gets its rows from this collection rather than from the DataContext set
            // above.
            tsDataGrid_.ItemsSource = ViewModel_.CalibrationParaTsCurveData_;

        }
    }
}
