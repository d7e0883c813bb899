/*
 * Edits the random-number settings of a General object in a modal dialog. The dialog works on a
 * separate RandomSettingViewModel built from the owner. The seed, skip, subtype and
 * moment-matching values reach the owner only through the four assignments made after OK, and
 * cancelling or closing discards the edits. The main window is dimmed while the dialog is open and
 * restored afterwards in either case.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using static ScenarioGenerator.GenerationEnviromentTag;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ScenarioGenerator
{
    public class RandomSettingCommand : ICommand
    {
        public General CommandOwner_ { get; set; }
        public RandomSettingCommand(General owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter) { return true; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MetroWindow metro = new MetroWindow();
            metro.ResizeMode = ResizeMode.NoResize;
            metro.Title = @"Random Setting";
            metro.Width = 300;
            metro.Height = 190;
            metro.BorderBrush = Brushes.SkyBlue;
            metro.BorderThickness = new Thickness(1.0);
            RandomSettingViewModel rsvm = new RandomSettingViewModel(CommandOwner_);
            metro.Content = rsvm.view();
            WindowPositionHelper.center_position(Application.Current.MainWindow, metro);
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            if(metro.ShowDialog()==true)
            {
                // Only these four values are copied back; anything else changed through rsvm stays
                // with rsvm.
                CommandOwner_.RND_Seed_ = rsvm.RND_Seed_;
                CommandOwner_.RND_Skip_ = rsvm.RND_Skip_;
                CommandOwner_.RND_SubType_ = rsvm.RND_SubType_;
                CommandOwner_.MomentMatch_ = rsvm.MomentMatch_;
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }

    }
}
