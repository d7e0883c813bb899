/*
 * Saves the whole scenario set under a new file by delegating to the owner's save_as, logging
 * start and end lines that carry the collection name.
 */
using Xceed.Wpf.AvalonDock.Layout;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class SaveAsSetCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public SaveAsSetCommand(ScenarioGeneratorViewModel vm)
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

            MainWindow.OutputViewModel_.addOutput(owner.ScenarioCollectionName_+" saveas start..");
            owner.save_as();
            // The name is read again here, so the end line shows any name change save_as makes.
            MainWindow.OutputViewModel_.addOutput(owner.ScenarioCollectionName_ + " saveas end..");


        }
    }
}
