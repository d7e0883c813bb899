/*
 * Removes a variable from the selected scenario's variables section and logs its name.
 */
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class DeleteVariableCommand : ICommand
    {
        #region ICommand members
        public DeleteVariableCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            // Only a Variable enables the command, which keeps the as cast below non-null.
            if (parameter is Variable)
                return true;

            return false;
        }


        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // The scenario is read at execution time, so the variable is removed from whichever
            // scenario is selected then.
            ScenarioInfo scenarioinfo = CommandOwner_.SelectedScenarioInfo_;
            Variable v = parameter as Variable;
            scenarioinfo.variablesSection().remove_variable(v);

            MainWindow.OutputViewModel_.addOutput(v.Name_ + " variable is removed.");
        }
        #endregion //ICommand members
    }
}
