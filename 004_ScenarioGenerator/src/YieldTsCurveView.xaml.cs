/*
 * A WPF user control that shows a yield term-structure curve in a data grid and lets the user
 * either edit its points or take them from a chosen reference curve variable. `read_curve`
 * attaches a `YieldTsCurve` view model and binds the grid and reference list to it. After that,
 * the checkbox and list handlers switch between editing mode and reference mode and copy reference
 * data into the view model. Row headers are kept as one-based numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ScenarioGenerator
{
    /// <summary>
    /// YieldTsCurveView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class YieldTsCurveView : UserControl
    {
        #region Properties
        /// <summary>
        /// Set by `read_curve`. The handlers below dereference it, so `read_curve` must run before
        /// the user interacts with the control.
        /// </summary>
        public YieldTsCurve ViewModel_ { get; set; }
        #endregion

        public YieldTsCurveView()
        {
            InitializeComponent();

            // `LoadingRow` only numbers rows as they load, so this renumbers visible rows after
            // items are added or removed.
            this.tsDataGrid_.ItemContainerGenerator.ItemsChanged += ItemContainerGenerator_ItemsChanged;

            this.refListBox_.IsEnabled = false;
        }

        public void read_curve(YieldTsCurve curve)
        {
            this.ViewModel_ = curve;
            this.ViewModel_.refresh_curve_variable();
            this.mainGrid_.DataContext = this.ViewModel_;
            this.tsDataGrid_.ItemsSource = this.ViewModel_.YieldTsCurveData_;

            this.refListBox_.ItemsSource = this.ViewModel_.CurveVariables_;

            // The stored reference is kept only when reference use is on and its name is exactly
            // "None"-free. Otherwise reference use is switched off and the first list item is
            // selected.
            if( this.ViewModel_.IsRefUsing_ && ViewModel_.YieldTsCurve_Ref_.Name_ != "None" )
                this.refListBox_.SelectedItem = this.ViewModel_.YieldTsCurve_Ref_;
            else
            {
                this.ViewModel_.IsRefUsing_ = false;
                this.refListBox_.SelectedIndex = 0;
            }
        }
        #region Event Handlers
        private void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            IEnumerable<DataGridRow> rows = StaticMethodForView.FindVisualChildren<DataGridRow>(this.tsDataGrid_);

            foreach (DataGridRow row in rows)
            {
                // A row at index 0 gets header "1".
                row.Header = ( row.GetIndex() + 1 ).ToString();
            }
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = ( e.Row.GetIndex() + 1 ).ToString();
        }

        private void refListBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            YieldCurveVariable item = this.refListBox_.SelectedItem as YieldCurveVariable;
            if( item != null )
            {
                // The comparison ignores case, so "none" and "NONE" both mean no reference.
                if( item.Name_.ToUpper() != "NONE" )
                {
                    this.ViewModel_.YieldTsCurve_Ref_ = item;

                    // Copies the reference curve's points into this view model's curve.
                    ViewModel_.setCurveData(item.YieldTsCurve_.YieldTsCurveData_ );
                }
                else
                {
                    // A placeholder "None" variable replaces the reference, and the grid is
                    // rebound to the view model's own data.
                    this.ViewModel_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
                    this.tsDataGrid_.ItemsSource = ViewModel_.YieldTsCurveData_;
                }
            }
        }

        private void refUseCB__Checked(object sender, RoutedEventArgs e)
        {
            // Branching on `IsChecked` lets this handler cover both the checked and unchecked
            // states.
            bool buseRef = (bool)this.refUseCB_.IsChecked;

            if( buseRef == true )
            {
                this.refListBox_.IsEnabled = true;
                // While a reference is in use, the grid and edit panel are locked so the data
                // follows only the reference.
                this.tsDataGrid_.IsEnabled = false;
                this.editPanel_.IsEnabled = false;

                YieldCurveVariable item = this.refListBox_.SelectedItem as YieldCurveVariable;
                if( item.Name_.ToUpper() != "NONE" )
                {
                    this.ViewModel_.YieldTsCurve_Ref_ = item;

                    ViewModel_.setCurveData(item.YieldTsCurve_.YieldTsCurveData_ );
                }
            }
            else
            {
                this.refListBox_.IsEnabled = false;
                this.tsDataGrid_.IsEnabled = true;
                this.editPanel_.IsEnabled = true;
            }
        }
        #endregion

        #region
        // Ts 곡선을 차트로 표시 한다
        private void refresh_graph()
        {
            this.ViewModel_.ParameterLineGraph_.refresh_lineData(GenerationEnviromentTag.MaxYear_);
            this.ViewModel_.RaiseCurveDataChanged();
        }

        #endregion

        private void tsDataGrid__CurrentCellChanged(object sender, EventArgs e)
        {
            // Notifies listeners after each cell move so they see edited values.
            this.ViewModel_.RaiseCurveDataChanged();
        }
    }
}
