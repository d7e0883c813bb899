/*
 * Saves the ScenarioInfo given as the parameter. A scenario marked new has no file yet and is
 * passed to the owner's save-as command. Any other scenario is saved in place to its file, whose
 * path is logged.
 */
using System;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class SaveScenarioCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public SaveScenarioCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter) {

            // The command is enabled only for a ScenarioInfo parameter; the view model, null or
            // any other value disables it.
            if (parameter is ScenarioGeneratorViewModel)
                return false;
            
            if(parameter is ScenarioInfo)
                return true;

            return false;
        }
        public string GenerateTarget_ { get; set; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            ScenarioInfo scen = parameter as ScenarioInfo;

            MainWindow.OutputViewModel_.addOutput(scen.Name_+" save start..");
            if (scen.IsNewScenario_)
            {
                CommandOwner_.SaveAsScenarioCommand_.Execute(parameter);
            }
            else
            {
                MainWindow.OutputViewModel_.addOutput("path -> " + scen.ThisFile_.FullName);
                scen.save();
            }
            // Logged after both branches, including when the save-as dialog was cancelled.
            MainWindow.OutputViewModel_.addOutput(scen.Name_ + " save end..");


        }
    }
}
