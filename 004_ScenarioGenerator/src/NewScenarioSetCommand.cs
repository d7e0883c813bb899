/*
 * Starts an empty scenario set once a small modal dialog returns a name. It clears the owning view
 * model's scenario list, gives the collection that name and drops the set's file reference. With
 * no file attached, the set has no path of its own until it is saved under one. Cancelling leaves
 * the list, name and file untouched. The main window is dimmed while the dialog is open and
 * restored after it closes in either case.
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
    public class NewScenarioSetCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public NewScenarioSetCommand(ScenarioGeneratorViewModel vm)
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
            MainWindow.OutputViewModel_.addOutput(@"new scenario set button clicked");

            MetroWindow mw = new MetroWindow();
            mw.ResizeMode = ResizeMode.NoResize;
            mw.Title = @"New Scenario Set";
            mw.Width = 280;
            mw.Height = 100;
            mw.BorderBrush = Brushes.SkyBlue;
            mw.BorderThickness = new Thickness(1.0);
            NewScenarioSetNameView nssnv = new NewScenarioSetNameView();
            // The name box starts with a fixed suggestion, and this dialog does not compare it
            // with existing names.
            nssnv.nameTb_.Text = @"newSet";
            mw.Content = nssnv;
            WindowPositionHelper.center_position(Application.Current.MainWindow, mw);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            if (mw.ShowDialog() == true)
            {
                string scenName = nssnv.nameTb_.Text;


                List<string> exIDs = CommandOwner_.ScenarioInfoList_.Select(id => id.ID_).ToList();
                // Clearing happens only after confirmation, and it removes every scenario open in
                // the list at that point.
                CommandOwner_.ScenarioInfoList_.Clear();

                CommandOwner_.ScenarioCollectionName_ = scenName;

                CommandOwner_.ThisFile_ = null;
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
    }
}
