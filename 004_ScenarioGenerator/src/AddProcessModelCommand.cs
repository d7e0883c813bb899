/*
 * Adds a process model to a ProcessesSection through a modal ProcessModelAddView dialog. The
 * dialog's view model gets the names of models already in the section. When the dialog is
 * accepted, the chosen model loads its JSON template before it is added to the section. A ListView
 * passed as the parameter is then rebound to the section's models.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddProcessModelCommand : ICommand
    {
        public ProcessesSection CommandOwner_ { get; set; }

        public AddProcessModelCommand(ProcessesSection owner)
        {
            CommandOwner_ = owner;

        }

        public bool CanExecute(object parameter)
        {
            // Always enabled, because the owning section is fixed at construction.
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
            dlg.Title = "New Model";
            dlg.Width = ProcessModelAddView.WindowWidth_;
            dlg.Height = ProcessModelAddView.WindowHeight_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            ProcessModelAddView view = new ProcessModelAddView();

            // The existing model names are collected before the dialog is built and are passed
            // into the add view model.
            var list = CommandOwner_.get_processModel().Select((process) => { return process.Name_; }).ToList();
            ProcessModelAddViewModel vm = new ProcessModelAddViewModel(list);
            // The main-window effect is applied here, before centring and showing the dialog, and
            // it is cleared after ShowDialog returns.
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            view.setViewModel(vm);
            dlg.Content = view;

            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);

            if (dlg.ShowDialog() == true)
            {
                // The template is loaded before add_process, so the section receives the model
                // with its template data already in place.
                view.SelectedProcessModel_.load_json_template();
                CommandOwner_.add_process(view.SelectedProcessModel_);
                var med = parameter as System.Windows.Controls.ListView;
                // Refreshes the ListView parameter, if there is one, with the section's process
                // models.
                if (med != null) med.ItemsSource = CommandOwner_.get_processModel();  
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }
}
