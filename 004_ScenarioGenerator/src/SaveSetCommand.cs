/*
 * Saves the whole scenario set through the owner's save method, logging start and end lines with
 * the collection name; the parameter is not used and the command is always enabled.
 */
using Xceed.Wpf.AvalonDock.Layout;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class SaveSetCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public SaveSetCommand(ScenarioGeneratorViewModel vm)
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
            ScenarioGeneratorViewModel owner = CommandOwner_;
            MainWindow.OutputViewModel_.addOutput(owner.ScenarioCollectionName_ + " save start..");


            // How and where the set is written is left entirely to the owner's save.
            owner.save();

            MainWindow.OutputViewModel_.addOutput(owner.ScenarioCollectionName_ + " save end..");


        }
    }
}
