/*
 * Adds a currency to the selected scenario's exchanges section through a modal CurrencyAddView
 * dialog. The command is enabled only while a scenario is selected. The names of existing
 * exchanges plus the scenario's base currency are given to the dialog's view model. When the
 * dialog is accepted, a new Currency is built from the entered name and spot value and added, and
 * an optional ListView parameter is rebound to the exchanges.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddCurrencyCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public AddCurrencyCommand(ScenarioGeneratorViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            // A null selection disables the command, and Execute relies on this because it
            // dereferences the selection without checking it.
            var scenarioInfo = CommandOwner_.SelectedScenarioInfo_;

            if (scenarioInfo == null) return false;

            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            var scenario = CommandOwner_.SelectedScenarioInfo_;

            MetroWindow dlg = new MetroWindow();
            dlg.Title = "New Currency";
            dlg.Width = CurrencyAddView.Width_;
            dlg.Height = CurrencyAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            dlg.BorderThickness = new Thickness(1);
            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            CurrencyAddView view = new CurrencyAddView();
            var list = scenario .exchangesSection().get_exchanges().Select((c) => { return c.Name_; }).ToList();
            // The base currency is appended after the exchange names, so the view model receives
            // both. For example, exchanges A and B with base C give the list A, B, C.
            list.Add(scenario .BaseCurrency_ );            
            CurrencyAddViewModel vm = new CurrencyAddViewModel();
            // initialize must run before setViewModel so the view binds to a view model that
            // already holds the name list.
            vm.initialize(list);
            view.setViewModel(vm);

            dlg.Content = view;

            if (dlg.ShowDialog() == true)
            {
                var define = view.SelectedCurrency_;
                // Only the name and spot value from the dialog's definition are carried into the
                // new Currency object.
                var c = new Currency() { Name_ = define.CurrencyName_ };
                c.set_spot_value(define.Spot_);
                scenario.exchangesSection().add_exchange(c);
                var med = parameter as System.Windows.Controls.ListView;
                // Passing a ListView as the parameter refreshes its ItemsSource with the
                // exchanges. Other parameters are ignored.
                if (med != null) med.ItemsSource = scenario.exchangesSection().get_exchanges();
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }


}
