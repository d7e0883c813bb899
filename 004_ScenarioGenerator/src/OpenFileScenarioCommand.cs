/*
 * Adds a single scenario from a file chosen in an open-file dialog that starts in the program's
 * scen_input_file folder. load_file rejects anything but .xen and parses the file into a new
 * ScenarioInfo. It refuses that scenario if one with the same file name is already listed. Only
 * then does it attach the file and append it to the owner's list.
 */
using System;
using System.IO;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class OpenFileScenarioCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public OpenFileScenarioCommand(ScenarioGeneratorViewModel vm)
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

            Microsoft.Win32.OpenFileDialog od = new Microsoft.Win32.OpenFileDialog();
            od.InitialDirectory = SystemVariable.ProgramPath_ + @"\scen_input_file\";

            if (od.ShowDialog() == true)
            {
                FileInfo fi = new FileInfo(od.FileName);
                load_file(fi);
            }
        }

        public void load_file(FileInfo fi)
        {
            // FileInfo.Extension keeps the dot and the comparison is case-sensitive, so "a.xen"
            // passes while "a.XEN" throws.
            if (fi.Extension != ".xen")
                throw new Exception("xen file is needed.");

            ScenarioInfo new_info = new ScenarioInfo(CommandOwner_);
            new_info.load_from_scenfile(fi);
            foreach (ScenarioInfo si in CommandOwner_.ScenarioInfoList_)
            {
                // Only the bare file name is compared, so "a.xen" from two different folders
                // counts as the same scenario.
                if (si.ThisFile_.Name == fi.Name)
                    throw new Exception(@"scenaio is already loaded.");
            }

            new_info.ThisFile_ = fi;

            CommandOwner_.ScenarioInfoList_.Add(new_info);
        }
    }
}
