/*
 * Adds a new shock to the scenario that owns a ShocksSection, after a small fixed-size naming
 * dialog. The scenario is taken from the section's Parent_. A name is suggested from the
 * uppercased existing shock names and the base "newShock". After acceptance, an AddUp shock built
 * from the scenario's variables section gets the entered name and is added. Errors are shown in
 * message boxes, and a finally block clears the main-window effect.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddShockSummaryCommand : ICommand
    {
        public ShocksSection CommandOwner_ { get; set; }

        public AddShockSummaryCommand(ShocksSection owner)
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
            try
            {
                // If Parent_ is not a ScenarioInfo, the cast yields null. The next member access
                // then throws, and the general catch reports it.
                var scenario = CommandOwner_.Parent_ as ScenarioInfo;

                MetroWindow dlg = new MetroWindow();
                dlg.ResizeMode = ResizeMode.NoResize;
                dlg.Title = "New Shock";
                dlg.Width = 270;
                dlg.Height = 110;
                dlg.BorderBrush = (System.Windows.Media.Brush)System.Windows.Media.Brushes.SkyBlue;
                dlg.BorderThickness = new Thickness(1);

                var r = "newShock";

                // Existing shock names are uppercased before they reach NewName and the view.
                var existNames = scenario.shocksSection().SectionList_.Select((nm) => { return nm.Name_.ToUpper(); }).ToList();
                var newName = NameDuplicationCheck.NewName(existNames, r);

                NewShockNameView dlgView = new NewShockNameView() { ExistNames_ = existNames };
                // The suggested name pre-fills the text box, and the accepted text becomes the
                // shock's Name_.
                dlgView.nameTb_.Text = newName;

                dlg.Content = dlgView;

                WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
                WindowEffectHelper.popup_effect(Application.Current.MainWindow);
                if (dlg.ShowDialog() == true)
                {
                    var name = dlgView.nameTb_.Text;
                    var section = scenario.variablesSection();
                    // The AddUp template is built from the scenario's variables section, and only
                    // its name is changed before it is added.
                    var shock = VariableShock.GetShock(VariableShock._ShockTemplateType.AddUp, section);
                    shock.Name_ = name;
                    scenario.shocksSection().add_shock(shock);
                }
            }
            catch (NameDuplicationException ex)
            {
                MessageBox.Show(ex.Name_ + " is exist");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on every path, whether the dialog was accepted, cancelled or an exception
                // was thrown, so the effect is always removed.
                WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
            }
        }
    }


}
