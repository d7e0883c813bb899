/*
 * Removes a process model from the selected scenario's processes section and reports the removal
 * in the output pane.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class DeleteProcessModelCommand2 : ICommand
    {
        #region ICommand members
        public DeleteProcessModelCommand2(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        /// <summary>
        /// Only a ProcessModel parameter enables the command; Execute depends on this when it casts
        /// the parameter and reads Name_.
        /// </summary>
        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            if (parameter is ProcessModel)
                return true;

            return false;
        }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // The section comes from SelectedScenarioInfo_ at execution time, not from the model's
            // Parent_, so the target is whichever scenario is selected then.
            ScenarioInfo scenarioinfo = CommandOwner_.SelectedScenarioInfo_;
            ProcessModel processmodel = parameter as ProcessModel;
            ProcessesSection ps = scenarioinfo.processesSection();
            ps.remove_process(processmodel);
            MainWindow.OutputViewModel_.addOutput(processmodel.Name_ + " processModel is removed.");
        }
        #endregion //ICommand members
    }
}
