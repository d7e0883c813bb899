/*
 * Removes a shock from the selected scenario's shocks section and logs its name.
 */
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class DeleteShockCommand : ICommand
    {
        #region ICommand members
        public DeleteShockCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            // Both shock kinds can be removed.
            if (parameter is VariableShock || parameter is ProcessShock)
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
            ScenarioInfo scenarioinfo = CommandOwner_.SelectedScenarioInfo_;
            // Casting to the Shock base lets one path handle both shock kinds accepted by
            // CanExecute. The section taken from SelectedScenarioInfo_ decides which scenario is
            // changed.
            Shock vs = parameter as Shock;
            scenarioinfo.shocksSection().remove_shock(vs);
            MainWindow.OutputViewModel_.addOutput(vs.Name_ + " shock is removed.");
        }
        #endregion //ICommand members
    }
}
