/*
 * Removes a calculation from the currently selected scenario and logs its name.
 */
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class DeleteCalculationCommand : ICommand
    {
        #region ICommand members
        public DeleteCalculationCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            // Restricting the command to Calculation lets Execute cast with as and use the result
            // without a null check.
            if (parameter is Calculation)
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
            // Removal goes through the selected scenario's calculation section, not through the
            // calculation's own Parent_, so it acts on whichever scenario is selected when the
            // command runs.
            ScenarioInfo scenarioinfo = CommandOwner_.SelectedScenarioInfo_;
            Calculation calculation = parameter as Calculation;
            scenarioinfo.calculationSection().remove_calculation(calculation);
            MainWindow.OutputViewModel_.addOutput(calculation.Name_ + " calculation is removed.");
        }
        #endregion //ICommand members
    }
}
