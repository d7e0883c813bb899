/*
 * Adds a scenario read from the database. A modal window lists the records that
 * OpenScenarioViewModel loads before the window is shown. On confirmation, the selected record's
 * ID, name and text, plus the record itself, seed a new ScenarioInfo. That scenario is parsed,
 * given its editor and appended to the owner's list.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace ScenarioGenerator
{
    public class OpenScenarioCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public OpenScenarioCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter) {

            // The command is enabled only while the owner's Loaded_ flag is set; WPF asks again
            // whenever CommandManager raises RequerySuggested.
            if (CommandOwner_.Loaded_)
                return true;
            else
                return false;
        }
        public string GenerateTarget_ { get; set; }
        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {

            MetroWindow metro = new MetroWindow();
            metro.Height = 300;
            metro.Width = 400;
            OpenScenarioView osv = new OpenScenarioView();
            OpenScenarioViewModel osvm = new OpenScenarioViewModel(CommandOwner_);
            osvm.data_load_db();
            osv.setViewModel(osvm);
            metro.Content = osv;
           

            if (metro.ShowDialog() == true)
            {
                // A true dialog result needs a selected record, since SelectedDAO_ is read here
                // with no null check.
                ScenarioInfo si = new ScenarioInfo(CommandOwner_)
                {

                    ID_ = osvm.SelectedDAO_.SCENARIO_ID,
                    Name_ = osvm.SelectedDAO_.SCENARIO_NM,
                    DAO_ = osvm.SelectedDAO_, //db로부터 읽을경 
                    SourceText_ = osvm.SelectedDAO_.SCENARIO_TXT
                };
                si.parsing();
                si.editor_build();
                CommandOwner_.ScenarioInfoList_.Add(si);
            }


           
        }


    }

}
