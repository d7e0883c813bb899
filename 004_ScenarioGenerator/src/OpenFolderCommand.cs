/*
 * Opens the folder given at construction in Windows Explorer by starting explorer.exe with that
 * path as its argument; the command parameter is ignored and the command can always run.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class OpenFolderCommand : ICommand
    {
        public OpenFolderCommand(string path)
        {
            Path_ = path;
        }
        private string Path_ { get; set; }


        public bool CanExecute(object parameter) { return true; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            Process.Start(@"explorer.exe", Path_);
        }
    }
}
