/*
 * A user control for choosing calculations: read_calculations refreshes the view model and binds
 * its source and selected collections to two list views. Choosing an item in either list replaces
 * the detail grid's content with that calculation's own view and enables the add or remove button.
 * Add and remove are handed to the view model, and the lists update because they hold the view
 * model's collection instances.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalculationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalculationView : UserControl
    {
        public CalculationViewModel ViewModel_ { get; set; }
        public CalculationView()
        {
            InitializeComponent();
        }

        public void read_calculations(CalculationViewModel vm) {
            this.ViewModel_ = vm;
            // need to refresh every time because model is considering issue iteratively
            ViewModel_.refresh_calculaion();

            sourceCalcListView_.ItemsSource = vm.SourceCalculations_;	// same reference
            selectedCalcListView_.ItemsSource = vm.SelectedCalculations_;
            // Remove stays disabled until an item in the selected list is picked, because
            // RemoveButton_Click acts on that selection.
            removeBtn_.IsEnabled = false;
        }

        /// <summary>
        /// Emptying the detail grid on unload releases whichever calculation view was shown there.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            detailGrid_.Children.Clear();
        }

        private void sourceCalcListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Calculation calc = sourceCalcListView_.SelectedItem as Calculation;
            if (calc != null) {
                calc.TabEnable_ = false;
                Control view = calc.new_view();
                // Only one calculation view is shown at a time, so the previous one is removed
                // before the new view is added.
                detailGrid_.Children.Clear();
                detailGrid_.Children.Add(view);
                addBtn_.IsEnabled = true;
            }
        }

        private void selectedCalcListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Calculation calc = selectedCalcListView_.SelectedItem as Calculation;
            if (calc != null)
            {
                calc.TabEnable_ = false;
                detailGrid_.Children.Clear();
                detailGrid_.Children.Add(calc.new_view());
                removeBtn_.IsEnabled = true;
            }
        }

        /// <summary>
        /// The add button is enabled only after a source item has been chosen, so SelectedItem is
        /// normally set here.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            Calculation calc =  sourceCalcListView_.SelectedItem as Calculation;
            try
            {
                ViewModel_.addCalculation(calc);
            }
            catch (ItemExistException ex) {
                // An ItemExistException is shown as a message box with the item's name; any other
                // exception goes to the main window's output list instead of reaching the UI
                // thread.
                MessageBox.Show(ex.ItemName_ + " is aleady added.");
            }
            catch(Exception ex){
                MainWindow.OutputViewModel_.addException(ex);
            }
            
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            Calculation calc = selectedCalcListView_.SelectedItem as Calculation;
            if (calc != null)
            {
                ViewModel_.removeCalculation(calc);
                // The removed item is no longer selected, so the button is disabled until another
                // pick.
                removeBtn_.IsEnabled = false;
            }
        }
    }
}
