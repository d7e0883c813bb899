/*
 * Shows a volatility term-structure curve in a grid and lets it take its data from another curve
 * picked in a reference list. read_curve binds the view to a VolTsCurve view model. The checkbox
 * handler switches between editing the grid and choosing a reference, and the list handler copies
 * the chosen reference's data into the view model. Both grid handlers keep row headers numbered
 * from 1.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace ScenarioGenerator
{
    /// <summary>
    /// VolTsCurveView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VolTsCurveView : UserControl
    {
        public VolTsCurve ViewModel_ { get; set; }
        public VolTsCurveView()
        {
            InitializeComponent();



            // LoadingRow numbers only rows as they load, so this renumbers the rows already shown
            // after items are added or removed.
            this.tsDataGrid_.ItemContainerGenerator.ItemsChanged +=
                new ItemsChangedEventHandler(ItemContainerGenerator_ItemsChanged);

            // The reference list stays disabled until the reference checkbox is checked.
            this.refListBox_.IsEnabled = false;
        }
        public void read_curve(VolTsCurve curve)
        {
            this.ViewModel_ = curve;

            // The refresh runs before any binding, so the list and grid bind to the refreshed view
            // model.
            this.ViewModel_.refresh_curve_variable();

            this.mainGrid_.DataContext = this.ViewModel_;

            this.tsDataGrid_.ItemsSource = this.ViewModel_.VolTsCurveData_;

            this.refListBox_.ItemsSource = this.ViewModel_.VolCurveVariables_;
            // A saved reference is shown only when it is in use and is not the "None" entry;
            // otherwise the flag is cleared and the first list entry is selected.
            if (this.ViewModel_.IsRefUsing_ && this.ViewModel_.VolTsCurve_Ref_.Name_ != "None")
            {
                this.refListBox_.SelectedItem = this.ViewModel_.VolTsCurve_Ref_;
            }
            else
            {
                this.ViewModel_.IsRefUsing_ = false;
                this.refListBox_.SelectedIndex = 0;
            }
        }

        void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            var rows = StaticMethodForView.FindVisualChildren<DataGridRow>(this.tsDataGrid_);
            foreach (DataGridRow row in rows)
                row.Header = (row.GetIndex() + 1).ToString();
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void refListBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VolCurveVariable tsvariable = this.refListBox_.SelectedItem as VolCurveVariable;
            if (tsvariable != null)
            {
                // The name check ignores case, so "none" also counts as no reference.
                if (tsvariable.Name_.ToUpper() != "NONE")
                {
                    this.ViewModel_.VolTsCurve_Ref_ = tsvariable;
                    this.ViewModel_.setCurveData(tsvariable.VolTsCurve_.VolTsCurveData_);
                }
                else
                {
                    this.ViewModel_.VolTsCurve_Ref_ = new VolCurveVariable { Name_ = "None" };
                    // With no reference, the grid is bound again to the view model's own curve
                    // data.
                    this.tsDataGrid_.ItemsSource = this.ViewModel_.VolTsCurveData_;
                }
            }
        }

        private void refUseCB__Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var ischecked = this.refUseCB_.IsChecked.Value;
            // Using a reference locks the grid, and clearing the checkbox unlocks it for editing.
            if (ischecked)
            {
                this.refListBox_.IsEnabled = true;
                this.tsDataGrid_.IsEnabled = false;

                VolCurveVariable refCurveVariable = this.refListBox_.SelectedItem as VolCurveVariable;
                if (refCurveVariable.Name_.ToUpper() != "NONE")
                {
                    ViewModel_.VolTsCurve_Ref_ = refCurveVariable;
                    this.ViewModel_.setCurveData(refCurveVariable.VolTsCurve_.VolTsCurveData_);
                }
            }
            else
            {
                this.refListBox_.IsEnabled = false;
                this.tsDataGrid_.IsEnabled = true;
            }
        }
    }
}
