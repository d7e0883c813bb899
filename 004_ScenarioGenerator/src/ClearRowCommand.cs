/*
 * Generic, always-enabled command that empties the ObservableCollection of rows given at
 * construction, whatever parameter it receives.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class ClearRowCommand<Model,RowItem> : ICommand
        where Model : new()
        where RowItem : class, new()
    {
        public Model model_ { get; set; }
        public ObservableCollection<RowItem> List_ { get; set; }

        #region ICommand members
        public ClearRowCommand(Model model, ObservableCollection<RowItem> list)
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
            // Clear raises one Reset collection-change notification, so bound grids drop every row
            // at once rather than one at a time.
            List_.Clear();
        }
        #endregion //ICommand members
    }
}
