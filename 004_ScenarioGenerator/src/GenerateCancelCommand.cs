/*
 * Cancels a running generation by killing every local process named
 * SystemVariable.EngineProcessName_. The command is enabled only while such a process exists.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class GenerateCancelCommand : ICommand
    {
        #region ICommand members
        public GenerateCancelCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            bool is_ingenerate = false;
            // This process lookup runs on every requery, so the button follows the engine's
            // lifetime: one or more matches give true, none gives false.
            Process[] process_list = Process.GetProcessesByName(SystemVariable.EngineProcessName_);
            foreach (Process thisprocess in process_list)
            {
                is_ingenerate = true;
            }

            return is_ingenerate;
        }

        public string GenerateTarget_ { get; set; }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {


            Process[] process_list = Process.GetProcessesByName(SystemVariable.EngineProcessName_);
            // Each matching process is killed and gets its own output line; when none match,
            // nothing is logged.
            foreach (Process thisprocess in process_list)
            {
                thisprocess.Kill();
                MainWindow.OutputViewModel_.addOutput("generation is canceled.");
            }
        }
        #endregion //ICommand members
    }
}
