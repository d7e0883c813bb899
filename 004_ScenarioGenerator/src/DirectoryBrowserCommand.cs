/*
 * Always-enabled WPF command that keeps the window passed at construction and exposes a settable
 * GenerateTarget_ string.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WPFFolderBrowser;

namespace ScenarioGenerator
{
    public class DirectoryBrowserCommand : ICommand
    {
        #region ICommand members
        private Window OwnerWindow_;
        public DirectoryBrowserCommand(Window ownerWindow)
        {
            OwnerWindow_ = ownerWindow;
        }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }

        public string GenerateTarget_ { get; set; }


        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on its
            // own input and focus events.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
        }
        #endregion //ICommand members
    }
}
