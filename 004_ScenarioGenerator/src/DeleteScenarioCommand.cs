/*
 * Removes the selected scenario, matched by name, from the view model's scenario list and logs
 * that name.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class DeleteScenarioCommand : ICommand
    {
        #region ICommand members
        public DeleteScenarioCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            // Disabled only when the parameter is the view model itself; any other value, null
            // included, enables the command.
            if (parameter is ScenarioGeneratorViewModel)
                return false;

            return true;
        }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            string scen_name = CommandOwner_.SelectedScenarioInfoName_;

            // Only the first scenario whose ScenName_ matches is removed; later duplicates stay.
            foreach(ScenarioInfo si in CommandOwner_.ScenarioInfoList_)
            {
                if (si.ScenName_ == scen_name)
                {
                    CommandOwner_.ScenarioInfoList_.Remove(si);
                    // The break leaves the loop right after Remove, because continuing to
                    // enumerate a collection changed mid-loop throws.
                    break;
                }
            }
            // Logged even when no scenario had that name.
            MainWindow.OutputViewModel_.addOutput(scen_name + " scenario is removed.");
        }
        #endregion //ICommand members
    }
}
