/*
 * Base for load commands that are always executable and re-query through WPF's CommandManager; the
 * instrument they belong to is kept in CommandOwner_ for subclasses' Execute.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows.Input;

namespace InstrumentMx
{
    public abstract class LoadInstCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public Instrument CommandOwner_ { get; set; }

        public abstract void Execute(object parameter);

        public LoadInstCommand(Instrument inst)
        {
            CommandOwner_ = inst;
        }
    }
}
