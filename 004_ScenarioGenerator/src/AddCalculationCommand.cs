/*
 * Adds a calculation to the scenario selected on the main view model through a modal dialog.
 * CanExecute enables the command only while a scenario is selected. Execute shows a
 * CalculationAddView in a MetroWindow over a dimmed main window. On acceptance it prepares the
 * chosen calculation's instrument, appends the calculation to that scenario and rebinds an
 * optional ListView given as the parameter.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddCalculationCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
       
        public AddCalculationCommand(ScenarioGeneratorViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            // Read on every query, so the enabled state follows the current selection each time
            // WPF re-evaluates the command.
            var scenarioInfo = CommandOwner_.SelectedScenarioInfo_;

            if (scenarioInfo == null) return false;

            return true;
        }
        
        public event EventHandler CanExecuteChanged
        {
            // Forwarding to RequerySuggested makes bound controls re-check CanExecute after input
            // events without this class raising anything.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            var scenario = CommandOwner_ .SelectedScenarioInfo_;
            MetroWindow dlg = new MetroWindow();
            dlg.Title = "New Calculation";
            dlg.Width = CalculationAddView.Width_;
            dlg.Height = CalculationAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            dlg.BorderThickness = new Thickness(1);
            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            CalculationAddView view = new CalculationAddView();
            // The names of calculations already in the scenario are handed to the add view model.
            var list = scenario .calculationSection().get_calculations().Select((process) => { return process.Name_; }).ToList();
            CalculationAddViewModel vm = new CalculationAddViewModel(list); 
            view.setViewModel(vm );
            dlg.Content = view;

            // ShowDialog blocks until the window closes. Only a true result adds anything, while
            // false or null discards the dialog's choice.
            if (dlg.ShowDialog() == true)
            {
                var c = view.SectectedCalculation_;

                // Template fills the calculation's existing instrument from the chosen template at
                // the system reference date, UserData replaces the instrument outright, and any
                // other build type keeps the instrument the view created.
                if (vm.InitBuildType_ == CalculationAddViewModel._InitBuildType.Template)
                    vm.SelectedTemplate_.build_instrument(c.Instrument_, InstrumentMx.SystemVariables.ReferenceDate_);
                else if (vm.InitBuildType_ == CalculationAddViewModel._InitBuildType.UserData)
                {
                    c.Instrument_ = vm.SelectedUserData_;
                }

                scenario .calculationSection().add_calculation(view.SectectedCalculation_);
                // When the parameter is a ListView, its ItemsSource is reset to the section's
                // calculation list so the new entry shows. Any other parameter, including null, is
                // ignored.
                var med = parameter as System.Windows.Controls.ListView;
                if (med != null) med.ItemsSource = scenario .calculationSection().get_calculations();
            }
            // Undoes the main-window effect applied before the dialog opened.
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }


}
