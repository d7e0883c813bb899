/*
 * Hosts the add-calculation dialog. A category list feeds a calculation list, and picking a
 * calculation loads its user-data entries and its instrument's templates into two more lists. A
 * pick from either of those two lists records it on the view model as the seed for the new
 * calculation, sets InitBuildType_ to say which list applies, and clears the other list. The pick
 * handlers enable Add when the name box has no validation error. Add and Cancel set the parent
 * Window's DialogResult and close it, so this control must be that Window's direct content.
 */
using InstrumentMx;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalculationAddView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalculationAddView : UserControl
    {
        public static double Width_ = 700.0;
        public static double Height_ = 500.0;

        public CalculationAddViewModel ViewModel_ { get; set; }
        /// <summary>
        /// Last calculation picked in the lower list; it carries the view-model name as copied at
        /// the moment of selection.
        /// </summary>
        public Calculation SectectedCalculation_;

        public CalculationAddView()
        {
            InitializeComponent();
            // Starts disabled; the selection and validation handlers below decide when it turns
            // on.
            addBtn_.IsEnabled = false;
        }

        /// <summary>
        /// Setting SelectedIndex to 0 after ItemsSource raises the category SelectionChanged
        /// handler, which fills the calculation list and cascades down to the template list. Call
        /// this before the dialog is used, since every handler reads ViewModel_.
        /// </summary>
        public void setViewModel(CalculationAddViewModel vm)
        {
            this.ViewModel_ = vm;
            this.DataContext = ViewModel_;

            calculationTypeListView_.ItemsSource = ViewModel_.Categories_;
            calculationTypeListView_.SelectedIndex = 0;
        }

        private void calculationTypeListView__Loaded(object sender, RoutedEventArgs e)
        {
            calculationListView_.SelectedIndex = 0;
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = true;
            (this.Parent as Window).Close();

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = false;
            (this.Parent as Window).Close();
        }

        private void calculationTypeListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new category voids any earlier template or user-data choice, so Add is disabled
            // and the source reset to None until a new pick is made.
            addBtn_.IsEnabled = false;
            ViewModel_.InitBuildType_ = CalculationAddViewModel._InitBuildType.None;
            // With no category selected the cast gives null and the calculation list is emptied
            // rather than throwing.
            calculationListView_.ItemsSource = (calculationTypeListView_.SelectedItem as CalculationCategory)?.AssociatedCalculations_;
            calculationListView_.SelectedIndex = 0;
        }

        private void nameTb__Error(object sender, ValidationErrorEventArgs e)
        {
            // On Added any error disables Add; on Removed Add is re-enabled only if the name box
            // has no errors left.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                addBtn_.IsEnabled = false;
            }
            else
            {
                addBtn_.IsEnabled = !Validation.GetHasError(nameTb_);
            }
        }

        private void calculationListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedCalc = calculationListView_.SelectedItem as Calculation;
            if (selectedCalc != null)
            {
                addBtn_.IsEnabled = false;
                // The name is copied once, here; later edits to the name box do not reach this
                // calculation through this handler.
                selectedCalc.Name_ = ViewModel_.Name_;
                SectectedCalculation_ = selectedCalc;

                // Runs load_userdata_calculation before the list is bound, so the binding sees
                // what that call leaves in CalculationUserDataList_.
                selectedCalc.load_userdata_calculation();
                userdataCalculationListView_.ItemsSource = selectedCalc.CalculationUserDataList_;

                var ctlTemplateBlder = selectedCalc.Instrument_.get_template_builder();
                ctlTemplateBlder.load_type();
                templateCalculationListView_.ItemsSource = ctlTemplateBlder.InstTemplateList_;
                // Reset to None before selecting index 0, so the template handler, raised by that
                // selection when the list has items, is what sets Template.
                ViewModel_.InitBuildType_ = CalculationAddViewModel._InitBuildType.None;
                templateCalculationListView_.SelectedIndex = 0;
            }
        }

        private void templateCalculationListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var temp = templateCalculationListView_.SelectedItem as InstrumentMx.Instrument.Template;
            if (temp != null)
            {
                ViewModel_.SelectedTemplate_ = temp;
                ViewModel_.InitBuildType_ = CalculationAddViewModel._InitBuildType.Template;
                addBtn_.IsEnabled = !Validation.GetHasError(nameTb_);
                // Clearing the user-data list raises its handler, which assigns null to
                // SelectedUserData_, leaving the template as the recorded source.
                userdataCalculationListView_.SelectedIndex = -1;
            }
        }

        private void userdataCalculationListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chained assignment writes SelectedUserData_ even when the item is null, which is
            // how clearing this list drops an earlier user-data choice.
            var temp = ViewModel_.SelectedUserData_ = userdataCalculationListView_.SelectedItem as Instrument;
            if (temp != null)
            {
                ViewModel_.SelectedUserData_ = temp;
                ViewModel_.InitBuildType_ = CalculationAddViewModel._InitBuildType.UserData;
                addBtn_.IsEnabled = !Validation.GetHasError(nameTb_);
                // Clearing the template list raises its handler with a null item, which does
                // nothing, so SelectedTemplate_ keeps its old value and InitBuildType_ alone marks
                // UserData as the source.
                templateCalculationListView_.SelectedIndex = -1;
            }
        }
    }
}
