/*
 * Appends a new row to an observable collection, taking the row object from a model's
 * get_new_data().
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// RowItem must be a reference type for the as cast in Execute to compile. Model must have a
    /// parameterless constructor and implement IModifyTsData.
    /// </summary>
    public class AddRowCommand<Model,RowItem> : ICommand where Model : IModifyTsData,new()
                                                                where RowItem:class,new()
    {

        public Model model_ { get; set; }
        public ObservableCollection<RowItem> List_ { get; set; }

        public AddRowCommand(Model model,ObservableCollection<RowItem>list)
        {
            model_ = model;
            List_ = list;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
        
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {

            // The result is cast with as, so an object that is not a RowItem becomes null before
            // it is added. Adding to the ObservableCollection notifies any bound view.
            var newData = model_.get_new_data() as RowItem;
            List_.Add(newData);
        }

    }
}
