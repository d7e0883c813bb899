/*
 * Opens a 300 by 400 MetroWindow showing the view of an AdditionalCalculationViewModel. The view
 * model loads its calculations before the view is requested. The command holds a ProcessModel as
 * its owner and is always enabled.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AdditionalCalculationCommand : ICommand
    {
        public ProcessModel CommandOwner_ { get; set; }

        public AdditionalCalculationCommand(ProcessModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter)
        {

            return true;
        }

        public string GenerateTarget_ { get; set; }
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MetroWindow dlg = new MetroWindow();
            dlg.Width = 300;
            dlg.Height = 400;

            AdditionalCalculationViewModel flag = new AdditionalCalculationViewModel();
            // calculation_load runs before view(), so the window content is created after the
            // calculations are loaded.
            flag.calculation_load();

            dlg.Content = flag.view();

            if (dlg.ShowDialog() == true)
            {

            }
        }
    }
}
