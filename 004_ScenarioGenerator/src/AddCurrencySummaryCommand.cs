/*
 * Adds a currency to an ExchangesSection that the command is constructed with, so CanExecute
 * always returns true. The dialog's view model is initialised with the section's exchange names
 * plus its base currency. When the dialog is accepted, the entered name and spot become a new
 * Currency in the section, and a ListView given as the parameter is rebound.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddCurrencySummaryCommand : ICommand
    {
        public ExchangesSection CommandOwner_ { get; set; }

        public AddCurrencySummaryCommand(ExchangesSection owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
        
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MetroWindow dlg = new MetroWindow();
            dlg.Title = "New Currency";
            dlg.Width = CurrencyAddView.Width_;
            dlg.Height = CurrencyAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            CurrencyAddView view = new CurrencyAddView();
            var list = CommandOwner_.get_exchanges().Select((c) => { return c.Name_; }).ToList();
            // The section's own BaseCurrency_ is appended to the existing exchange names before
            // the view model sees the list.
            list.Add(CommandOwner_ .BaseCurrency_);
            CurrencyAddViewModel vm = new CurrencyAddViewModel();
            // The view model is initialised with the names before the view is attached to it.
            vm.initialize(list);
            view.setViewModel(vm);
            dlg.Content = view;

            if (dlg.ShowDialog() == true)
            {
                var define = view.SelectedCurrency_;
                // A fresh Currency is created from the definition the view returns, and its spot
                // is set through set_spot_value.
                var c = new Currency() { Name_ = define.CurrencyName_ };
                c.set_spot_value(define.Spot_);
                CommandOwner_.add_exchange(c);
                var med = parameter as System.Windows.Controls.ListView;
                // Reassigning ItemsSource makes the bound ListView show the updated exchanges.
                if (med != null) med.ItemsSource = CommandOwner_.get_exchanges();
            }
            // Clears the main-window effect when the dialog closes, whether it was accepted or
            // cancelled.
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }


}
