/*
 * A WPF control that shows a time-series curve's data in a grid and lets the user either edit that
 * data or take it from a reference curve variable picked from a list. read_curve binds the control
 * to a curve object and has to run first, since the other handlers dereference ViewModel_. Picking
 * a variable points the grid at that variable's curve data, and picking "None" points it back at
 * the curve's own data.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ParaTsCurveView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ParaTsCurveView : UserControl
    {
        public ParaTsCurve ViewModel_ { get; set; }

        public ParaTsCurveView()
        {
            InitializeComponent();
            this.tsDataGrid_.ItemContainerGenerator.ItemsChanged += ItemContainerGenerator_ItemsChanged;
            this.refListBox_.IsEnabled = false;
        }

        public void read_curve(ParaTsCurve curve)
        {
            ViewModel_ = curve;
            ViewModel_.refresh_curve_variable();

            this.mainGrid_.DataContext = ViewModel_;
            this.tsDataGrid_.ItemsSource = ViewModel_.ParaTsCurveData_;
            this.refListBox_.ItemsSource = ViewModel_.ParaCurveVariables_;

            // A saved reference is restored only when reference use is on and it isn't the "None"
            // placeholder; otherwise reference use is turned off and the first list entry is
            // selected.
            if (ViewModel_.IsRefUsing_ && ViewModel_.ParaTsCurve_Ref_.Name_ != "None")
            {
                this.refListBox_.SelectedItem = this.ViewModel_.ParaTsCurve_Ref_;
            }
            else
            {
                ViewModel_.IsRefUsing_ = false;
                this.refListBox_.SelectedIndex = 0;
            }
        }

        void ItemContainerGenerator_ItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs e)
        {
            // Inserting or deleting items shifts row indices, so visible row headers are
            // renumbered; deleting row 2 of 5 makes the old row 3 show "2".
            var rows = StaticMethodForView.FindVisualChildren<DataGridRow>(this.tsDataGrid_);
            foreach (var row in rows)
            {
                row.Header = (row.GetIndex() + 1).ToString();
            }
        }

        private void tsDataGrid_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void refListBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var paraCurveVariable = (this.refListBox_.SelectedItem as ParaCurveVariable);
            if (paraCurveVariable != null)
            {
                if (paraCurveVariable.Name_.ToUpper() != "NONE")
                {
                    this.ViewModel_.ParaTsCurve_Ref_ = paraCurveVariable;
                    this.tsDataGrid_.ItemsSource = paraCurveVariable.YieldTsCurve_.YieldTsCurveData_;
                }
                else
                {
                    // A fresh "None" placeholder is stored, which read_curve later treats as no
                    // reference.
                    ViewModel_.ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "None" };
                    this.tsDataGrid_.ItemsSource = ViewModel_.ParaTsCurveData_;
                }
            }
        }

        private void refUseCB__Checked(object sender, RoutedEventArgs e)
        {
            // Reference mode and manual editing exclude each other: checked enables the list and
            // locks the grid, unchecked does the reverse.
            var check = refUseCB_.IsChecked.Value;
            if (check)
            {
                refListBox_.IsEnabled = true;
                tsDataGrid_.IsEnabled = false;
            }
            else
            {
                refListBox_.IsEnabled = false;
                tsDataGrid_.IsEnabled = true;
            }
        }

        private void refresh_graph()
        {
            // The graph data is recomputed up to the global maximum year before the change is
            // raised, so listeners see the updated data.
            this.ViewModel_.ParameterLineGraph_.refresh_lineData(GenerationEnviromentTag.MaxYear_);
            this.ViewModel_.RaiseCurveDataChanged();
        }
    }
}
