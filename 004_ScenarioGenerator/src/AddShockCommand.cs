/*
 * Adds a new shock to the selected scenario after asking for its name in a small fixed-size
 * dialog. The command is enabled only while a scenario is selected. A suggested name is built from
 * the existing shock names and the base "newShock". After acceptance, an AddUp shock template is
 * created from the scenario's variables section, given the entered name and added to the shocks
 * section. Exceptions are reported in message boxes.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddShockCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public AddShockCommand(ScenarioGeneratorViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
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
            try
            {
                var scenario = CommandOwner_.SelectedScenarioInfo_;

                MetroWindow dlg = new MetroWindow();
                dlg.ResizeMode = ResizeMode.NoResize;
                dlg.Title = "New Shock";
                dlg.Width = 250;
                dlg.Height = 100;
                dlg.BorderBrush = (System.Windows.Media.Brush)System.Windows.Media.Brushes.SkyBlue;
                dlg.BorderThickness = new Thickness(1);

                var r = "newShock";

                // Names are uppercased, so an existing shock named "newShock" appears in the list
                // as "NEWSHOCK". The view receives the same uppercased list.
                var existNames = scenario.shocksSection().SectionList_.Select((nm) => { return nm.Name_.ToUpper(); }).ToList();
                // NewName receives the uppercased names and the base text, and its result
                // pre-fills the name box.
                var newName = NameDuplicationCheck.NewName(existNames, r);

                NewShockNameView dlgView = new NewShockNameView() { ExistNames_ = existNames };
                dlgView.nameTb_.Text = newName;

                dlg.Content = dlgView;

                WindowPositionHelper.center_position(Application.Current.MainWindow, dlg);
                WindowEffectHelper.popup_effect(Application.Current.MainWindow);
                if (dlg.ShowDialog() == true)
                {
                    var name = dlgView.nameTb_.Text;
                    var section = scenario.variablesSection();
                    // The AddUp template is built against the scenario's variables section before
                    // the name is set and the shock is added.
                    var shock = VariableShock.GetShock(VariableShock._ShockTemplateType.AddUp, section);
                    shock.Name_ = name;
                    scenario.shocksSection().add_shock(shock);
                }
                WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
            }
            catch (NameDuplicationException ex)
            {
                MessageBox.Show(ex.Name_ + " is exist");
            }
            catch (Exception ex)
            {
                // Any other failure inside the try block ends Execute with its message shown.
                MessageBox.Show(ex.Message);
            }
        }
        
    }


}
