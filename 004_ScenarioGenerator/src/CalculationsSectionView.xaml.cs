/*
 * Lists the calculations of a CalculationsSection and lets the user remove one or mark one as
 * selected by double-clicking it. The list shows a snapshot copy, so after a removal it is re-read
 * from the section and refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalculationsSectionView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalculationsSectionView : UserControl
    {
        public CalculationsSection ViewModel_
        {
            get; set;
        }

        public CalculationsSectionView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called before the click handlers run, because they use ViewModel_. The grid
        /// binds to the section, and the list shows a copy of its calculations.
        /// </summary>
        public void read_calculations(CalculationsSection calculationsSection)
        {
            ViewModel_ = calculationsSection;

            this.mainGrid_.DataContext = ViewModel_;
            this.calculationsListView_.ItemsSource = ViewModel_.get_calculations();
        }

        /// <summary>
        /// get_calculations returns a copy, so the ListView does not see the removal until
        /// ItemsSource is replaced. The refresh then redraws the default collection view. If
        /// nothing is selected, nothing happens.
        /// </summary>
        private void RemoveCalculationButton_Click(object sender, RoutedEventArgs e)
        {
            // update view
            // http://stackoverflow.com/questions/653537/list-does-not-update-until-the-list-is-clicked-again
            var calculation = calculationsListView_.SelectedItem as Calculation;
            if (calculation != null)
            {
                ViewModel_.remove_calculation(calculation);
                calculationsListView_.ItemsSource = ViewModel_.get_calculations();

                System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(calculationsListView_.ItemsSource);
                view.Refresh();
            }
        }

        /// <summary>
        /// Double-clicking sets the flag only on a selected item, and does nothing when the click
        /// selects nothing.
        /// </summary>
        private void calculationsListView__PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var calculation = calculationsListView_.SelectedItem as Calculation;
            if(calculation != null)
            {
                calculation.IsSelected_ = true;
            }
        }
    }
}
