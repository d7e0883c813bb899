/*
 * Saves the ScenarioInfo passed as the command parameter under a file the user picks in a save
 * dialog that starts in the program's scen_input_file folder. The file is then recorded in the
 * recent history. SaveScenarioCommand also forwards new scenarios here. Cancelling the dialog
 * writes nothing and logs nothing.
 */
using System;
using System.IO;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class SaveAsScenarioCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public SaveAsScenarioCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter) {
            // Enabled only while the owner's Loaded_ flag is set.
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


            ScenarioInfo si = parameter as ScenarioInfo;


            Microsoft.Win32.SaveFileDialog sd = new Microsoft.Win32.SaveFileDialog();

            // No filter is set, so the dialog accepts any file name and extension.
            sd.InitialDirectory = SystemVariable.ProgramPath_ + @"\scen_input_file\";
            if (sd.ShowDialog() == true)
            {
                MainWindow.OutputViewModel_.addOutput(si.Name_ + " save start..");
                System.IO.FileInfo fi = new System.IO.FileInfo(sd.FileName);
                si.save_as(fi);
                ScenarioSetRecentHistory.Recode(fi);
                MainWindow.OutputViewModel_.addOutput(si.Name_ + " save end..");
            }
        }
    }
}
