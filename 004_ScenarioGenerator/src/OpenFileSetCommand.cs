/*
 * Loads a scenario set from a .xens file holding several scenario texts separated by '@',
 * replacing the scenarios the owning view model held. Each non-empty piece becomes a ScenarioInfo
 * added through the owner. The set takes its name from the file name and the file becomes the
 * set's file. The first document pane of the docking layout is then emptied and given one
 * non-closable document showing the owner's view. load_file also records the file in the
 * recent-set history; load_file_without_record skips that.
 */
using Xceed.Wpf.AvalonDock.Layout;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class OpenFileSetCommand : ICommand
    {
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public OpenFileSetCommand(ScenarioGeneratorViewModel vm)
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
            // The filter only narrows what the dialog lists; load_file_without_record still checks
            // the extension for callers that pass a file directly.
            od.Filter = "Scenario Set (.xens)|*.xens";

            if (od.ShowDialog() == true)
            {
                var fi = new FileInfo(od.FileName);
                load_file(fi);
            }


        }
        public void load_file(FileInfo fi)
        {
            load_file_without_record(fi);
            // Runs after loading because it reads the ThisFile_ that load_file_without_record
            // assigns at its end; if loading throws, nothing is recorded.
            ScenarioSetRecentHistory.Recode(CommandOwner_.ThisFile_);
        }

        public void load_file_without_record(FileInfo fi)
        {
            if (fi.Extension != ".xens")
                throw new Exception("xens file is needed.");

            StreamReader sr = fi.OpenText();

            string all = sr.ReadToEnd();
            sr.Close();

            // Example: "@A@B" splits into "", "A" and "B"; the empty piece is skipped below, so a
            // leading, trailing or doubled '@' adds no scenario.
            string[] ens = all.Split(new[] { '@' });

            // For example "rates.xens" gives the set name "rates".
            CommandOwner_.ScenarioCollectionName_ = Path.GetFileNameWithoutExtension(fi.Name);
            CommandOwner_.ScenarioInfoList_.Clear();

            for (int i = 0; i < ens.Length; i++)
            {
                if (ens[i] == "")
                    continue;
                ScenarioInfo new_info = new ScenarioInfo(CommandOwner_);
                new_info.load_from_scentext(ens[i]);
                CommandOwner_.addScenarioInfo(new_info);
            }

            CommandOwner_.ThisFile_ = fi;

            LayoutDocumentPane tool_pane = MainWindow.DockingManager_.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();
            // With no document pane in the layout, the set is still loaded but no document is
            // shown for it.
            if (tool_pane != null)
            {
                tool_pane.Children.Clear();
                LayoutDocument content = new LayoutDocument()
                {
                    Title = "Scens",
                    Content = CommandOwner_.view(),
                    IconSource = Application.Current.TryFindResource("scenset_section_icon") as BitmapImage,
                    IsActive = false,
                    IsSelected = true,
                    CanClose = false
                };
                tool_pane.Children.Add(content);
            }
        }
    }
}
