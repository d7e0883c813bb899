/*
 * Represents one stored scenario result, whose folder under the configured result path is named by
 * its scenario set, scenario and result IDs. The constructor builds the folder commands,
 * ValidTestReportCommand and the export format list, and sets IsValidTest_ from ReportExist().
 * load_from_resultinfofile reads RESULTINFO.TXT in that folder into ResultInfoFile rows and
 * derives ResultSummaryInfo figures from them. view wraps the object in a ScenarioInfoResultView,
 * and delete_result removes the folder tree.
 */
using System;
using System.IO;
using System.Linq;
using ScenarioGenerator;

namespace DorteVia
{
    public class ScenarioInfoResult : IResultFolder
    {
        /// <summary>
        /// Backing fields for the ICommand properties below; each wrapper is created on first get
        /// and reused afterward.
        /// </summary>
        public RelayCommand _openFolderCommand;
        public RelayCommand _openResultFolderCommand;
        public RelayCommand _validTestReportCommand;

        public ScenarioInfoResult(string scenarioSetName, string scenarioID, string resultID)
        {
            ScenarioSetName_ = scenarioSetName;
            ScenarioID_ = scenarioID;
            ResultID_ = resultID;
            ResultInfoFileList_ = new System.Collections.Generic.List<ResultInfoFile>();
            ResultSummaryInfo_ = new ResultSummaryInfo();
            ResultSummaryInfo_.Owner_ = this;
            OpenFolderCommand_ = new OpenFolderCommand(MainViewModel.Settings_.ExportPath_);
            // result_path() reads the three ID properties, so they must be assigned before this
            // line.
            OpenResultFolderCommand_ = new OpenFolderCommand(result_path());
            ValidTestReportCommand_ = new ValidTestReportCommand(this);

            ResultExportList_ = new System.Collections.Generic.List<ResultExport>
            {
                new ResultExportToExcelCsv(){IsSelectable_ = true},
                new ResultExportToExcelXlsx(){IsSelectable_ = true},
                new ResultExportToText(){IsSelectable_ = true},
                new ResultExportToPy(){IsSelectable_ = false}
            };

            // IsValidTest_ is set only here, so it shows whether the report existed when this
            // object was created.
            IsValidTest_ = ValidTestReportCommand_.ReportExist();
        }

        public System.Collections.Generic.List<ResultExport> ResultExportList_ { get; set; }
        public string ScenarioSetName_ { get; set; }
        public string ScenarioID_ { get; set; }
        public string ResultID_ { get; set; }
        public bool IsValidTest_ { get; set; }

        public ResultSummaryInfo ResultSummaryInfo_ { get; set; }

        public OpenFolderCommand OpenFolderCommand_ { get; set; }
        /// <summary>
        /// The lambdas read OpenFolderCommand_ at call time, so assigning a new command to that
        /// property later still takes effect.
        /// </summary>
        public System.Windows.Input.ICommand OpenFolderCommand { get { return _openFolderCommand ?? (_openFolderCommand = new RelayCommand(param => OpenFolderCommand_.Execute(param), param => OpenFolderCommand_.CanExecute(param))); } }
        public OpenFolderCommand OpenResultFolderCommand_ { get; set; }
        public System.Windows.Input.ICommand OpenResultFolderCommand { get { return _openResultFolderCommand ?? (_openResultFolderCommand = new RelayCommand(param => OpenResultFolderCommand_.Execute(param), param => OpenResultFolderCommand_.CanExecute(param))); } }
        public ValidTestReportCommand ValidTestReportCommand_ { get; set; }
        public System.Windows.Input.ICommand ValidTestReportCommand { get { return _validTestReportCommand ?? (_validTestReportCommand = new RelayCommand(param => ValidTestReportCommand_.Execute(param), param => ValidTestReportCommand_.CanExecute(param))); } }

        public System.Collections.Generic.List<ResultInfoFile> ResultInfoFileList_ { get; set; }

        public void load_from_resultinfofile()
        {
            ResultInfoFileList_.Clear();
            string filename = "RESULTINFO.TXT";
            // Same folder as result_path(), but with a trailing backslash so the file name can be
            // appended directly.
            string fullpath = MainViewModel.Settings_.ScenResultPath_ + "\\" + ScenarioSetName_ + "\\" + ScenarioID_ + "\\" + ResultID_ + "\\";
            if (!File.Exists(fullpath + filename)) return;
            // Any exception from reading or parsing is swallowed, so the list and summary may be
            // left partly filled.
            try
            {
                StreamReader sr1 = File.OpenText(fullpath + filename);
                // The first line is skipped, not parsed; if the file is empty the method returns
                // with an empty list and the summary untouched.
                String STR = sr1.ReadLine();
                if (STR == null) { sr1.Close(); return; }
                while (!sr1.EndOfStream)
                {
                    STR = sr1.ReadLine();
                    ResultInfoFileList_.Add(new ResultInfoFile(STR));
                }
                sr1.Close();

                ResultSummaryInfo_.ID_ = ResultID_;
                // Counts distinct REF_INDEX_CD_ values; for example, rows with codes A, A, B give
                // 2.
                ResultSummaryInfo_.ProcessNum_ = ResultInfoFileList_.GroupBy(i => i.REF_INDEX_CD_, (key, group) => group.First()).ToArray().Length;
                // Scenario count, date, time grid and status come from the first data row only. If
                // there is a first line but no data rows, this index throws. ID_ and ProcessNum_
                // are then already set, and the rest stays as before.
                ResultSummaryInfo_.ScenNum_ = System.Convert.ToInt32(ResultInfoFileList_[0].SCENARIO_NUM_);
                // Counts distinct SHOCK_NAME_ values in the same way as the process count.
                ResultSummaryInfo_.ShockNum_ = ResultInfoFileList_.GroupBy(i => i.SHOCK_NAME_, (key, group) => group.First()).ToArray().Length;
                ResultSummaryInfo_.Date_ = ResultInfoFileList_[0].REF_DT_;
                ResultSummaryInfo_.TimeGrid_ = System.Convert.ToInt32(ResultInfoFileList_[0].T_COUNT_);
                // 24-hour clock, so the text sorts in time order.
                ResultSummaryInfo_.UpdatedTime_ = File.GetLastWriteTime(fullpath + filename).ToString("yyyy-MM-dd HH:mm:ss");
                ResultSummaryInfo_.Status_ = ResultInfoFileList_[0].STATUS_;
                var dInfo = new DirectoryInfo(fullpath);
                // Counts every file under the result folder, subfolders included, as megabytes in
                // both numeric and text form.
                ResultSummaryInfo_.UsingStorage_ = FileSystemUtil.DirectorySize(dInfo, true, FileSystemUtil.Size.MB);
                ResultSummaryInfo_.UsingStorageStr_ = FileSystemUtil.DirectorySizeStr(dInfo, true, FileSystemUtil.Size.MB);
            }
            catch (Exception)
            {
            }
        }

        public void load_from_db()
        {

        }

        public System.Windows.Controls.Control view()
        {
            var re = new ScenarioInfoResultView();
            // The view takes its content from this object through read_result.
            re.read_result(this);
            return re;
        }

        public void delete_result()
        {
            string fullpath = MainViewModel.Settings_.ScenResultPath_ + "\\" + ScenarioSetName_ + "\\" + ScenarioID_ + "\\" + ResultID_ + "\\";
            if (Directory.Exists(fullpath))
            {
                // Recursive delete removes every file and subfolder; if the folder is missing,
                // nothing happens.
                Directory.Delete(fullpath, true);
            }
        }

        /// <summary>
        /// Static so a path can be formed from three names without an instance; result_path()
        /// passes this object's own IDs. Unlike load_from_resultinfofile, it adds no trailing
        /// backslash.
        /// </summary>
        static public string ResultPath(string setname, string scenname, string resultname)
        {
            return MainViewModel.Settings_.ScenResultPath_ + "\\" + setname + "\\" + scenname + "\\" + resultname;
        }

        public string result_path()
        {
            return ResultPath(ScenarioSetName_, ScenarioID_, ResultID_);
        }

        /// <summary>
        /// Holds the figures derived in load_from_resultinfofile, with Owner_ pointing back to the
        /// result that fills it. Nothing in this class sets CalculationTime_.
        /// </summary>
        public class ResultSummaryInfo
        {
            public ScenarioInfoResult Owner_ { get; set; }
            public string ID_ { get; set; }
            public string Date_ { get; set; }
            public int ScenNum_ { get; set; }
            public int ShockNum_ { get; set; }
            public int ProcessNum_ { get; set; }
            public int TimeGrid_ { get; set; }
            public string UpdatedTime_ { get; set; }
            public string CalculationTime_ { get; set; }
            public double UsingStorage_ { get; set; }
            public string UsingStorageStr_ { get; set; }
            public string Status_ { get; set; }
        }
    }
}
