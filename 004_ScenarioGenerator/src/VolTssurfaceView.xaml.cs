/*
 * Shows a volatility term-structure surface in a WPF data grid, with one Strike column and one
 * column per tenor that binds by position into each row's Volatilities_ list. read_surface sets
 * ViewModel_ and must run before the selection and checkbox handlers, which dereference it. The
 * reference checkbox switches the grid between editing the surface's own rows and showing,
 * read-only, the rows of a surface chosen in the list. Row headers show 1-based row numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// VolTsSurfaceView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VolTsSurfaceView : UserControl
    {
        public VolTsSurface ViewModel_ { get; set; }
        public VolTsSurfaceView()
        {
            InitializeComponent();
            // LoadingRow only numbers rows as they are generated, so rows already on screen keep
            // stale numbers after an insert or removal unless this handler renumbers them.
            volatilityDataGrid_.ItemContainerGenerator.ItemsChanged += new System.Windows.Controls.Primitives.ItemsChangedEventHandler(ItemContainerGenerator_ItemsChanged);

            // The reference list stays disabled until the reference checkbox is checked.
            refListBox_.IsEnabled = false;
        }

        public void read_surface(VolTsSurface surface)
        {
            ViewModel_ = surface;
            mainGrid_.DataContext = ViewModel_;
            volatilityDataGrid_.ItemsSource = ViewModel_.VolTsSurfaceData_;
            volatilityDataGrid_column_refresh(ViewModel_.Tenors_);

            refListBox_.ItemsSource = ViewModel_.VolSurfaceVariables_;
            // Selecting the first entry goes through refListBox__SelectionChanged when it changes
            // the selection, which can swap the grid to that entry's rows.
            refListBox_.SelectedIndex = 0;
        }
        private void ItemContainerGenerator_ItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs e)
        {
            // Only rows present in the visual tree are renumbered here; rows created later get
            // their number in volDataGrid_LoadingRow.
            var rows = StaticMethodForView.FindVisualChildren<DataGridRow>(volatilityDataGrid_);

            foreach (var row in rows)
            {
                row.Header = (
                    row.GetIndex() + 1
                ).ToString();
            }
        }
        private void volDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (
                e.Row.GetIndex() + 1
            ).ToString();
        }

        private void refListBox__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var surface = refListBox_.SelectedItem as VolSurfaceVariable;
            if (surface != null)
            {
                // ToUpper makes the "None" check case-insensitive; that entry means no reference,
                // so the grid returns to the surface's own rows.
                if (surface.Name_.ToUpper() != "NONE")
                {
                    ViewModel_.VolTsSurface_Ref_ = surface as VolSurfaceVariable;
                    volatilityDataGrid_.ItemsSource = surface.VolTsSurface_.VolTsSurfaceData_;
                }
                else
                {
                    ViewModel_.VolTsSurface_Ref_ = new VolSurfaceVariable() { Name_ = "None" };
                    volatilityDataGrid_.ItemsSource = ViewModel_.VolTsSurfaceData_;
                }
            }
        }

        private void refUseCB__Clicked(object sender, RoutedEventArgs e)
        {
            var ischecked = refUseCB_.IsChecked.Value;
            if (ischecked)
            {
                refListBox_.IsEnabled = true;
                ViewModel_.refresh_curve_variable();
                // The grid is disabled so a reference surface's rows are shown but not edited.
                volatilityDataGrid_.IsEnabled = false;
            }
            else
            {
                refListBox_.IsEnabled = false;
                // Clearing the selection leaves SelectedItem null, which the selection handler
                // ignores, so the reference and grid source are reset explicitly below.
                refListBox_.SelectedIndex = -1;
                ViewModel_.VolTsSurface_Ref_ = new VolSurfaceVariable() { Name_ = "None" };
                volatilityDataGrid_.ItemsSource = ViewModel_.VolTsSurfaceData_;
                volatilityDataGrid_.IsEnabled = true;
            }
        }

        private void VolSurfaceLoadButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void volatilityDataGrid_column_refresh(List<string> tenors)
        {
            // Clearing first keeps repeated calls from stacking columns; for example, tenors
            // "1m","3m" give Strike, 1M, 3M bound to Strike_, Volatilities_[0], Volatilities_[1].
            volatilityDataGrid_.Columns.Clear();

            var strikeColumn = new System.Windows.Controls.DataGridTextColumn();
            strikeColumn.Header = "Strike";
            strikeColumn.Binding = new System.Windows.Data.Binding("Strike_");
            volatilityDataGrid_.Columns.Add(strikeColumn);

            for (int i = 0; i < tenors.Count; i++)
            {
                var newColumn = new System.Windows.Controls.DataGridTextColumn();
                newColumn.Header = tenors[i].ToUpper();
                newColumn.Binding = new System.Windows.Data.Binding(string.Format("Volatilities_[{0}]", i));
                volatilityDataGrid_.Columns.Add(newColumn);
            }
        }
    }
}
