/*
 * Adds a process model to the selected scenario's processes section through the
 * ProcessModelAddView dialog. It has the CanExecute, CanExecuteChanged and Execute members of the
 * other commands, with CanExecute true only while a scenario is selected. Execute passes the
 * existing model names to the dialog's view model. After acceptance, the chosen model loads its
 * JSON template and is added to the section. No ListView is refreshed afterwards.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddProcessModelCommand2
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        /// <summary>
        /// Only this class can set Direction_, and its getter is public.
        /// </summary>
        public Type Direction_ { get; private set; }


        public AddProcessModelCommand2(ScenarioGeneratorViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            // Returns false when no scenario is selected, since Execute reads the selection's
            // processes section directly.
            var scenarioInfo = CommandOwner_.SelectedScenarioInfo_;
            if (scenarioInfo == null) return false;
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            var scenario = CommandOwner_.SelectedScenarioInfo_;
            
            // Names of the process models already in the scenario seed the add view model.
            var list = scenario.processesSection().get_processModel().Select((k) => { return k.Name_; }).ToList();
            ProcessModelAddViewModel dlgVm = new ProcessModelAddViewModel(list);
            ProcessModelAddView dlgView = new ProcessModelAddView();
            MetroWindow dlg = new MetroWindow();
            dlg.Title = "New Model";
            dlg.Height = ProcessModelAddView .WindowHeight_ ;
            dlg.Width = ProcessModelAddView.WindowWidth_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            // The view model is attached and the view is set as the window content before the
            // window is positioned and shown.
            dlgView.setViewModel(dlgVm);
            dlg.Content = dlgView;

            WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);

            if (dlg.ShowDialog() == true)
            {
                // Loading the template before add_process means the model enters the section
                // already populated.
                dlgView.SelectedProcessModel_.load_json_template();

                scenario.processesSection().add_process(dlgView.SelectedProcessModel_);
            }
            // Removes the main-window effect applied just before ShowDialog.
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }

    }


}
