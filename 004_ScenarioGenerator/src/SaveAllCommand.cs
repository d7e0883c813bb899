/*
 * Saves every scenario in the owner's list in list order, logging a numbered line with each
 * scenario's file path before saving it, between a start line and an end line.
 */
using System;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class SaveAllCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public SaveAllCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter) { return true; }
        public string GenerateTarget_ { get; set; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MainWindow.OutputViewModel_.addOutput("save all start..");

            // Numbering starts at 1, so the third scenario is logged as "3 : path -> " followed by
            // its full path.
            int cnt = 1;
            foreach (ScenarioInfo scen in CommandOwner_.ScenarioInfoList_)
            {
                MainWindow.OutputViewModel_.addOutput(cnt.ToString()+ " : path -> " + scen.ThisFile_.FullName);
                scen.save();
                cnt++;
            }
            MainWindow.OutputViewModel_.addOutput("save all end..");
        }
    }
}
