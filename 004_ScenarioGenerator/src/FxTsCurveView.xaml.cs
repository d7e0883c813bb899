/*
 * Binds an FX term-structure curve to the controls: read_curve loads the curve, its curve-variable
 * list and any stored reference into the grid and list box. The reference checkbox switches the
 * grid between the curve's own editable data and a chosen reference curve's data, which is shown
 * with the grid disabled. Row headers are renumbered from one when rows load or the item set
 * changes. read_curve must run before a reference is picked, because the selection handler reads
 * ViewModel_ without a null check.
 */
namespace ScenarioGenerator
{
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows;

    public partial class FxTsCurveView : UserControl
    {
        public FxTsCurve ViewModel_ { get; set; }
        public FxTsCurveView()
        {
            InitializeComponent();
            tsDataGrid_.ItemContainerGenerator.ItemsChanged
                += new System.Windows.Controls.Primitives.ItemsChangedEventHandler(
                    ItemContainerGenerator_ItemsChanged);

            refListBox_.IsEnabled = false;
        }

        public void read_curve(FxTsCurve curve)
        {
            ViewModel_ = curve;
            // The variable list is refreshed before it is bound to refListBox_.
            ViewModel_.refresh_curve_variable();
            mainGrid_.DataContext = ViewModel_;
            tsDataGrid_.ItemsSource = ViewModel_.FxTsCurveData_;
            refListBox_.ItemsSource = ViewModel_.CurveVariables_;

            // A stored reference named "None" counts as no reference, so the flag is cleared.
            // Setting SelectedIndex then raises SelectionChanged, which rebinds the grid.
            if (ViewModel_.IsRefUsing_ && ViewModel_.FxTsCurve_Ref_.Name_ != "None")
            {
                refListBox_.SelectedItem = ViewModel_.FxTsCurve_Ref_;
            } else
            {
                ViewModel_.IsRefUsing_ = false;
                refListBox_.SelectedIndex = 0;
            }
        }

        private void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            // Row indexes can shift after an insert or delete, so every realized row is
            // renumbered.
            var gridRowList = StaticMethodForView.FindVisualChildren<DataGridRow>(tsDataGrid_);

            foreach (DataGridRow r in gridRowList)
            {
                // GetIndex is zero-based, so the row at index 0 gets header "1".
                r.Header = (r.GetIndex() + 1).ToString();
            }
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void refListBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FxCurveVariable curveVar = refListBox_.SelectedItem as FxCurveVariable;

            if (curveVar != null)
            {
                // The check ignores case, so "none" also selects the curve's own data.
                if (curveVar.Name_.ToUpper() != "NONE")
                {
                    ViewModel_.FxTsCurve_Ref_ = curveVar;
                    tsDataGrid_.ItemsSource = curveVar.FxTsCurve_.FxTsCurveData_;
                }
                else
                {
                    // A new placeholder named "None" replaces the reference, which read_curve then
                    // treats as no reference.
                    ViewModel_.FxTsCurve_Ref_ = new FxCurveVariable() { Name_ = "None" };
                    tsDataGrid_.ItemsSource = ViewModel_.FxTsCurveData_;
                }
            }
        }

        private void refUseCB__Checked(object sender, RoutedEventArgs e)
        {
            bool? isChecked = refUseCB_.IsChecked;

            if ((bool)isChecked)
            {
                refListBox_.IsEnabled = true;
                tsDataGrid_.IsEnabled = false;
                // The handler ignores its event args, so null is passed; it rebinds the grid to
                // the selected reference.
                refListBox__SelectionChanged(refListBox_, null);
            }
            else
            {
                refListBox_.IsEnabled = false;
                // This branch can run before read_curve has set ViewModel_.
                if (ViewModel_ != null)
                {
                    tsDataGrid_.ItemsSource = ViewModel_.FxTsCurveData_;
                }
                tsDataGrid_.IsEnabled = true;
            }
        }

        private void refresh_graph()
        {
            // Graph data is rebuilt up to MaxYear_ before listeners are notified.
            ViewModel_.ParameterLineGraph_.refresh_lineData(GenerationEnviromentTag.MaxYear_);
            ViewModel_.RaiseCurveDataChanged();
        }
    }
}
