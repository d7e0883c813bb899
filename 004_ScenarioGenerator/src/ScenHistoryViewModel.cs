/*
 * Keeps two observable lists for data binding: recent scenario files, rebuilt from the
 * file-history table, and scenario generation history. The constructor creates both lists, so the
 * refresh methods can clear them without null checks, and each refresh empties its list first.
 */
using System.Collections.ObjectModel;
using System.IO;
using DatabaseLayer;

namespace ScenarioGenerator
{
    public class ScenHistoryViewModel
    {
        public ScenHistoryViewModel ()
        {
            RecentScenarioInfoList_ = new ObservableCollection<RecentScenarioInfo>();
            ScenarioSetGenHistoryList_ = new ObservableCollection<ScenarioSetGenHistory>();
        }

        #region Properties
        public ObservableCollection<RecentScenarioInfo> RecentScenarioInfoList_ { get; set; }
        public ObservableCollection<ScenarioSetGenHistory> ScenarioSetGenHistoryList_ { get; set; }
        #endregion

        #region Update History List
        /// <summary>
        /// Rebuilds the list from the rows that SelectRecent(count) returns. Only FILE_FULLPATH is
        /// kept, wrapped in a FileInfo, which does not require the file to exist.
        /// </summary>
        public void refresh_recent_history(int count)
        {
            RecentScenarioInfoList_.Clear();

            clsSCENARIO_FILE_HISTORY_TB tb = new clsSCENARIO_FILE_HISTORY_TB();
            foreach (var row in tb.SelectRecent(count).Select())
            {
                var file = clsSCENARIO_FILE_HISTORY_TB.Create(row);

                var item = new RecentScenarioInfo
                {
                    FileInfo_ = new FileInfo(file.FILE_FULLPATH),
                };
                RecentScenarioInfoList_.Add(item);
            }
       
        }
        /// <summary>
        /// Only clears the list; nothing is loaded back into it here.
        /// </summary>
        public void refresh_gen_history()
        {
            ScenarioSetGenHistoryList_.Clear();

        }
        #endregion
    }

}
