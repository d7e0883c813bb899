/*
 * Adds a variable to a VariablesSection held by the command through a modal, non-resizable
 * VariableAddView dialog. CanExecute is always true because the section is fixed at construction.
 * The view receives the section's existing variable names. When the dialog is accepted, its
 * selected variable is added to the section, and a ListView passed as the parameter is rebound.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddVariableSummaryCommand : ICommand
    {
        public VariablesSection CommandOwner_ { get; set; }

        public AddVariableSummaryCommand(VariablesSection owner)
        {
            CommandOwner_ = owner;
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
            MetroWindow dlg = new MetroWindow();
            dlg.ResizeMode = ResizeMode.NoResize;
            dlg.Title = "New Variable";
            dlg.Width = VariableAddView.Width_;
            dlg.Height = VariableAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            dlg.BorderThickness = new Thickness(1);
            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            // The existing variable names are passed to the view's constructor.
            var list = CommandOwner_.get_variables().Select((variable) => { return variable.Name_; }).ToList();
            VariableAddView dlgView = new VariableAddView(list);  
            dlg.Content = dlgView;
            // Centring runs again after the view becomes the window's content, just before the
            // dialog is shown.
            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);

            if (dlg.ShowDialog() == true)
            {
                // The variable chosen in the view is added to the section only when ShowDialog
                // returns true.
                CommandOwner_.add_variable(dlgView.SelectedVariable_);
                var med = parameter as System.Windows.Controls.ListView;
                // When the parameter is a ListView, its ItemsSource is set to the section's
                // variables.
                if (med != null) med.ItemsSource = CommandOwner_.get_variables();
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }
}
