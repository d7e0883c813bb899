/*
 * Dialog content that lets the user pick one currency from a CurrencyAddViewModel's list and
 * reports the choice through the hosting Window's DialogResult. setViewModel must be called to
 * bind the grid and fill the list. Add stays disabled until the selection first changes. Add
 * stores the selected item in SelectedCurrency_ and closes with true, and Cancel closes with
 * false. Both handlers require the control's Parent to be a Window.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class CurrencyAddView : UserControl
    {
        public static double Width_ = 500;
        public static double Height_ = 300;

        public CurrencyAddViewModel ViewModel_
        {
            get;set;
        }

        public CurrencyAddViewModel.DefinedCurrency SelectedCurrency_;

        public CurrencyAddView()
        {
            InitializeComponent();

            this.addBtn_.IsEnabled = false;
        }

        public void setViewModel(CurrencyAddViewModel vm)
        {
            ViewModel_ = vm;
            this.mainGrid_.DataContext = this.ViewModel_;
            this.defiendCurrencyListView_.ItemsSource = ViewModel_.DefinedCurrencyList_;
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = defiendCurrencyListView_.SelectedItem as CurrencyAddViewModel.DefinedCurrency;
            // The caller reads this after the dialog returns true. Cancel never assigns it.
            SelectedCurrency_ = selected;
            (this.Parent as Window).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = false;
            ((Window)this.Parent).Close();
        }

        private void defiendCurrencyListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.addBtn_.IsEnabled = true;
        }
    }
}
