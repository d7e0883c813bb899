/*
 * Builds the model behind the start-up pop-up. initialize fills a list of at most five recent
 * scenario files from history rows, skipping files that no longer exist. SelectedFileInfo_ holds
 * the user's choice. load_new_scenario sets an empty choice. make_new_xens sets a fresh copy of
 * the template as the choice. check_lastXensFile tests whether the last-file marker exists and
 * holds anything other than "ERR". view builds the view and passes this model to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace ScenarioGenerator
{
    /// <summary>
    /// One entry in the recent-file list; FileInfo_ is its only state.
    /// </summary>
    public class RecentScenarioInfo
    {
        public RecentScenarioInfo()
        {
           
        }

        public FileInfo FileInfo_ { get; set; }
    }

    public class StartPopUpViewModel : IView
    {
        public _Status Status_ { get; set; }

        public StartPopUpViewModel()
        {
            // The list must exist before initialize runs, because initialize clears it and adds to
            // it.
            RecentScenarioInfoList_ = new List<RecentScenarioInfo>();
            

            initialize();
        }

        public List<RecentScenarioInfo> RecentScenarioInfoList_ { get; set; }
        
        public RecentScenarioInfo SelectedFileInfo_ { get; set; }

        public void load_new_scenario()
        {
            // FileInfo_ stays null here, so this choice has no file attached.
            SelectedFileInfo_ = new RecentScenarioInfo();
        }


        public void initialize()
        {
            var obj = new DatabaseLayer.clsSCENARIO_FILE_HISTORY_TB();

            RecentScenarioInfoList_.Clear();

            int count = 0;

            // Rows are kept in the order SelectRecent(20) returns them.
            foreach (System.Data.DataRow item in obj.SelectRecent(20).Select())
            {
                DatabaseLayer.clsSCENARIO_FILE_HISTORY_TB temp = DatabaseLayer.clsSCENARIO_FILE_HISTORY_TB.Create(item);

                // A missing file is skipped before count is checked, so it never uses one of the
                // five slots.
                if (File.Exists(temp.FILE_FULLPATH) == false)
                    continue;

                // After five entries the loop keeps going but adds nothing. For example, if the
                // first 7 rows include 2 missing files, those 7 rows fill all five slots.
                if (count >= 5)
                    continue;

                var a = new RecentScenarioInfo() 
                { 
                    FileInfo_ = new System.IO.FileInfo(temp.FILE_FULLPATH) 
                };

                RecentScenarioInfoList_.Add(a);
                count++;
            }
            
            return;
        }

        public enum _Status
        {
            New,
            Open,
            Recent,
            Last,
        }

        public Control view()
        {
            StartPopUpView view = new StartPopUpView();
            // The view gets this model through read_vm before it is returned.
            view.read_vm(this);

            return view;
        }

        public void make_new_xens()
        {
            string file_path = SystemVariable.ScenarioInputTemplatePath_ + "\\scen_template.xen";

            string directory_path = SystemVariable.ScenarioInputPath_;
            string file_prefix = "newSet_";
            int file_seq = 1;

            // The loop tries numbers upward from 1. If newSet_1.xens and newSet_2.xens already
            // exist, it picks newSet_3.xens.
            var temp = directory_path + "\\" + file_prefix + file_seq.ToString() + ".xens";

            while (File.Exists(temp))
            {
                file_seq++;
                temp = directory_path + "\\" + file_prefix + file_seq.ToString() + ".xens";
            }

            File.Copy(file_path, temp);

            System.IO.FileInfo file_info = new FileInfo(temp);

            // The choice now points at the new copy, not at the template.
            SelectedFileInfo_ = new RecentScenarioInfo() {FileInfo_ = file_info};
        }

        public bool check_lastXensFile()
        {
            if (File.Exists(SystemVariable.LastXensFile_) == false)
            {
                return false;
            }

            using (StreamReader st = File.OpenText(SystemVariable.LastXensFile_))
            {
                string s = st.ReadToEnd();

                // The whole file text is upper-cased before comparing, so "err" also matches. Text
                // with extra characters, such as a trailing newline, does not match.
                if (s.ToUpper() == "ERR")
                {
                    return false;
                }
            }
            
            // An empty marker file also counts as valid.
            return true;
        }
    }
}
