/*
 * Adds a variable to the selected scenario's variables section through a modal VariableAddView
 * dialog. The command is enabled only while a scenario is selected. The view is constructed
 * directly with the names of variables already in the section. When the dialog is accepted, the
 * view's selected variable is added, and a ListView given as the parameter is rebound to the
 * updated variables.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddVariableCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public AddVariableCommand(ScenarioGeneratorViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            // A null selection disables the command. Execute depends on this because it uses the
            // selection without a null check.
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
            dlg.Title = "New Variable";
            dlg.Width = VariableAddView.Width_;
            dlg.Height = VariableAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            dlg.BorderThickness = new Thickness(1);
            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            // The existing variable names are collected and passed straight to the view's
            // constructor, with no separate view model.
            var list = scenario.variablesSection().get_variables().Select((variable) => { return variable.Name_; }).ToList();
            VariableAddView dlgView = new VariableAddView(list);
            dlg.Content = dlgView;

            // Only a true dialog result adds the variable, while cancelling leaves the section
            // unchanged.
            if (dlg.ShowDialog() == true)
            {
                scenario.variablesSection().add_variable(dlgView.SelectedVariable_);
                var med = parameter as System.Windows.Controls.ListView;
                // Rebinds the optional ListView parameter to the section's variables.
                if (med != null) med.ItemsSource = scenario.variablesSection().get_variables();
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }


}
