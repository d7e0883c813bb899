/*
 * A user control that edits a calculation's output arguments. read_output stores the calculation,
 * hosts the views of its common and default-currency arguments, and adds one view per currency
 * argument to a wrap panel. The currency combo box then lists only the currencies the calculation
 * does not yet have. The per-currency panels appear only when the instrument's currency passes the
 * exchanges check. Adding a currency creates an argument, registers it with the calculation, shows
 * its view and lists the remaining currencies again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalculationOutPutView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalculationOutPutView : UserControl
    {
        public Calculation ViewModel_ { get; set; }
        public CalculationOutPutView()
        {
            InitializeComponent();
        }
        public void read_output(Calculation  calc) {
            this.ViewModel_ = calc;
            
            // Each grid and the wrap panel is cleared first, so calling read_output again replaces
            // the views instead of stacking them.
            commonGrid_.Children.Clear();
            commonGrid_.Children.Add(ViewModel_.CommonOuputArgument_.view());

            defaultGrid_.Children.Clear();
            defaultGrid_.Children.Add(ViewModel_.DefaultCurrencyOuputArgument_.view());

            outputWrapPanel_.Children.Clear();
            foreach (Calculation.CurrencyOutputArgument arg in ViewModel_.CurrencyOuputArgumentList_) {
                Control c = arg.view();
                c.Margin = new Thickness(5);
                outputWrapPanel_.Children.Add(c);
            }
            refresh_available_currency();
            check_inst_currency();
        }

        /// <summary>
        /// Builds a fresh list of offered currencies. For example, if EUR, USD and JPY are
        /// available and USD is already present, the combo lists EUR and JPY and selects EUR. When
        /// every available currency is present, the list is empty and both the combo box and the
        /// add button are disabled.
        /// </summary>
        private void refresh_available_currency()
        {
            List<String> curListViewModel = new List<string>();
            List<String> curList = ViewModel_.available_currency();
            foreach (String cur in curList)
            {
                if (!ViewModel_.has_currency(cur))
                {
                    curListViewModel.Add(cur);
                }
            }
            currencyCb_.ItemsSource = curListViewModel;
            currencyCb_.SelectedIndex = 0;
            if (curListViewModel.Count == 0)
            {
                currencyCb_.IsEnabled = false;
                addBtn_.IsEnabled = false;
            }
            else {
                currencyCb_.IsEnabled = true;
                addBtn_.IsEnabled = true;
            }
        }

        private void check_inst_currency()
        {
            // If this check fails, a warning label is shown in place of the per-currency outputs
            // and the add panel, so no currency can be added.
            bool available = ViewModel_.ExchangesSection_.has_exchange(ViewModel_.Instrument_.Currency_, true);
            if (available)
            {
                warningLb_.Visibility = System.Windows.Visibility.Collapsed;
                outputWrapPanel_.Visibility = System.Windows.Visibility.Visible;
                currencyAddPanel_.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                warningLb_.Visibility = System.Windows.Visibility.Visible;
                outputWrapPanel_.Visibility = System.Windows.Visibility.Collapsed;
                currencyAddPanel_.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            
            // The new argument takes the currency selected in the combo; the add button is enabled
            // only while that list has items, and index 0 is selected after each refresh.
            Calculation.CurrencyOutputArgument arg = ViewModel_.new_currency_output_arg();
            string cur = currencyCb_.SelectedItem as string;
            arg.Currency_ = cur;
            ViewModel_.add_currency_output(arg);

            Control c = arg.view();
            c.Margin = new Thickness(5);
            outputWrapPanel_.Children.Add(c);
            // Listing again removes the currency just added from the combo and disables adding
            // once none are left.
            refresh_available_currency();
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            refresh_available_currency();
        }
    }
}
