/*
 * Opens a modal window listing the fixing indexes from the default file. When the dialog returns
 * true, it copies the selected index into the FixingIndex passed as the parameter.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows.Input;

namespace InstrumentMx
{
    public class FixingIndexLoadCommand : ICommand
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

        public void Execute(object parameter)
        {
            FixingIndex fi = parameter as FixingIndex;
            MetroWindow mw = new MetroWindow();
            FixingIndexManager mgr = new FixingIndexManager();
            mgr.load_fixingindexes();

            FixingIndexManagerView view = new FixingIndexManagerView();
            view.read_fixings(mgr);

            mw.Content = view;

            var result = mw.ShowDialog();
            if (result == true)
            {
                // Runs only on a true result; a parameter that is not a FixingIndex leaves fi null
                // and this call throws.
                fi.Copy(mgr.SelectedFixingIndex_);
            }
        }
    }
}
