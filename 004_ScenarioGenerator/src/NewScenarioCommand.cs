/*
 * Opens a modal dialog for a new scenario's name and currency. When the user confirms, it appends
 * a scenario built from those choices to the owning view model's list. The name box starts with a
 * suggestion derived from the names already in the list. The same list is handed to the view so it
 * can refuse a duplicate while the user types. The main window is dimmed before the dialog opens
 * and restored after it closes, whether the user confirmed or cancelled.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ScenarioGenerator
{
    public class NewScenarioCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public NewScenarioCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;  
        }

        public bool CanExecute(object parameter) { return true; }
        public string GenerateTarget_ { get; set; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MainWindow.OutputViewModel_.addOutput(@"new button clicked");

            LoadViewModel lvm = new LoadViewModel(CommandOwner_);
            MetroWindow mw = new MetroWindow();
            mw.ResizeMode = ResizeMode.NoResize;
            mw.Title = @"New Scenario";
            mw.Width = 280;
            mw.Height = 150;
            mw.BorderBrush = Brushes.SkyBlue;
            mw.BorderThickness = new Thickness(1.0);
            string newName = @"newScenario";
            List<string> exists = CommandOwner_.ScenarioInfoList_.Select(nm => nm.Name_).ToList();
            string nextName = NameDuplicationCheck.NewName(exists, newName);
            NewScenarioNameView nsnv = new NewScenarioNameView();
            // The existing names are assigned before the text is set, so the TextChanged check
            // that setting the text triggers already compares against the real list.
            nsnv.ExistNames_ = exists;
            nsnv.nameTb_.Text = nextName;
            mw.Content = nsnv;
            WindowPositionHelper.center_position(Application.Current.MainWindow, mw);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            // ShowDialog returns a nullable bool, and only an explicit true from the view's OK
            // button adds a scenario; Cancel or closing the window adds nothing.
            if(mw.ShowDialog() == true)
            {
                string scenName = nsnv.nameTb_.Text;
                InstrumentMx.CurrencyEnum? cur = nsnv.currencyCb_.SelectedItem as InstrumentMx.CurrencyEnum?;

                List<string> exIDs = CommandOwner_.ScenarioInfoList_.Select(id => id.ID_).ToList();
                ScenarioInfo info = lvm.get_new_scenario_from_xenfile(scenName, cur.ToString());
                // No file yet, so saving it goes through save-as.
                info.IsNewScenario_ = true;
                CommandOwner_.ScenarioInfoList_.Add(info);
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }
}
