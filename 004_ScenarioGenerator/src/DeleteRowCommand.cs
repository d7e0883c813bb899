/*
 * Generic, always-enabled command that deletes one row from the ObservableCollection given at
 * construction. It removes the row passed as parameter or, failing that, the last row.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class DeleteRowCommand<Model, RowItem> : ICommand
        where Model : new()
        where RowItem : class, new()
    {
        public Model model_ { get; set; }
        public ObservableCollection<RowItem> List_ { get; set; }
        
        #region ICommand members
        public DeleteRowCommand(Model model, ObservableCollection<RowItem> list)
        {
            model_ = model;
            List_ = list;
        }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // A parameter that is not a RowItem, including null, takes the else path. Remove
            // deletes the first equal item and does nothing if the row is absent.
            RowItem ri = parameter as RowItem;
            if (ri != null)
            {
                List_.Remove(ri);
            }
            else
            {
                // Example: with three rows and no row parameter, index 2 is removed; an empty list
                // is left as it is.
                if (List_.Count > 0)
                {
                    List_.RemoveAt(List_.Count - 1);
                }
            }

        }


        #endregion //ICommand members
    }
}
