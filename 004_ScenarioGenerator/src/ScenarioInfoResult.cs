/*
 * Represents one stored scenario result, kept in the folder ScenResultPath_\set\scenario\result,
 * and shows it in a view. The constructor sets the three IDs, builds the folder and report
 * commands and a fixed list of export formats, and checks once whether a valid-test report exists.
 * load_from_resultinfofile reads RESULTINFO.TXT from the result folder into ResultInfoFileList_
 * and builds ResultSummaryInfo_ from those rows. view() passes this object to a
 * ScenarioInfoResultView. delete_result removes the whole result folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class ScenarioInfoResult : Section, IView, IResultFolder
    {
        public ScenarioInfoResult(string scenarioSetName, string scenarioID, string resultID)
        {
            ScenarioSetName_ = scenarioSetName;
            ScenarioID_ = scenarioID;
            ResultID_ = resultID;
            ResultInfoFileList_ = new System.Collections.ObjectModel.ObservableCollection<ResultInfoFile>();

            ResultSummaryInfo_ = new ResultSummaryInfo();
            // Back-reference so the summary object can reach the result it describes.
            ResultSummaryInfo_.Owner_ = this;
            OpenFolderCommand_ = new OpenFolderCommand(SystemVariable.ExportPath_);
            // result_path() reads the three ID properties, so they must be assigned above before
            // this line runs.
            OpenResultFolderCommand_ = new OpenFolderCommand(result_path());
            ValidTestReportCommand_ = new ValidTestReportCommand(this);
            this.ResultExportList_ = new List<ResultExport>()
                {   new ResultExportToExcelCsv() { IsSelectable_ = true},
                    new ResultExportToExcelXlsx() { IsSelectable_ = true},
                    new ResultExportToText() { IsSelectable_ = true}, 
                    new ResultExportToPy() { IsSelectable_= false}
                };
            // Evaluated only here, so IsValidTest_ keeps this value unless something sets it
            // again.
            this.IsValidTest_ = this.ValidTestReportCommand_.ReportExist();
        }
        public List<ResultExport> ResultExportList_ { get; set; }
        public string ScenarioSetName_ { get; set; }
        public string ScenarioID_ { get; set; }
        public string ResultID_ { get; set; }
        public bool IsValidTest_ { get; set; }
        public ResultSummaryInfo ResultSummaryInfo_ { get; set; }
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


        public OpenFolderCommand OpenFolderCommand_ { get; set; }
        public RelayCommand _openFolderCommand;
        public ICommand OpenFolderCommand
        {
            get
            {
                // Created on first access and cached. The lambdas read OpenFolderCommand_ at call
                // time, so replacing that property later still changes what the bound command
                // does.
                return this._openFolderCommand ??
                    (this._openFolderCommand = new RelayCommand(param => OpenFolderCommand_.Execute(param), param => OpenFolderCommand_.CanExecute(param)));
            }
        }

        public OpenFolderCommand OpenResultFolderCommand_ { get; set; }
        public RelayCommand _openResultFolderCommand;
        public ICommand OpenResultFolderCommand
        {
            get
            {
                return this._openResultFolderCommand ??
                    (this._openResultFolderCommand = new RelayCommand(param => OpenResultFolderCommand_.Execute(param), param => OpenResultFolderCommand_.CanExecute(param)));
            }
        }
        public ValidTestReportCommand ValidTestReportCommand_ { get; set; }
        public RelayCommand _validTestReportCommand;
        public ICommand ValidTestReportCommand
        {
            get
            {
                return this._validTestReportCommand ??
                    (this._validTestReportCommand = new RelayCommand(param => ValidTestReportCommand_.Execute(param), param => ValidTestReportCommand_.CanExecute(param)));
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<ResultInfoFile> ResultInfoFileList_ { get; set; }

        public void load_from_resultinfofile()
        {
            // Cleared first so a reload does not append duplicates. If the file is missing, the
            // list stays empty and the summary keeps its earlier values.
            ResultInfoFileList_.Clear();

            string str_file_name = "RESULTINFO.TXT";
            // Ends with a separator so the file name can be appended directly. ResultPath() below
            // builds the same folder without the trailing backslash.
            string result_path = SystemVariable.ScenResultPath_ + "\\" + ScenarioSetName_ + "\\" + ScenarioID_ + "\\" + ResultID_ + "\\";
            if (File.Exists(result_path + str_file_name) == false)
            {
                return; // no error
            }

            try
            {
                StreamReader sr = File.OpenText(result_path + str_file_name);
                string tmp_text = sr.ReadLine();  // skip header
                // An empty file returns here with an empty list and an unchanged summary.
                if (tmp_text == null)
                {
                    sr.Close();
                    return;
                }
                // Every line after the header, blank ones included, becomes one ResultInfoFile.
                while (!sr.EndOfStream)
                {
                    tmp_text = sr.ReadLine();
                    ResultInfoFileList_.Add(new ResultInfoFile(tmp_text));
                }
                sr.Close();

                ResultSummaryInfo_.ID_ = ResultID_;
                // Counts distinct REF_INDEX_CD_ values, so rows with codes A, A, B give 2.
                // ShockNum_ below counts distinct SHOCK_NAME_ values the same way.
                ResultSummaryInfo_.ProcessNum_ = ResultInfoFileList_.GroupBy(i => i.REF_INDEX_CD_, (key, group) => group.First()).ToArray().Length;
                // ScenNum_, Date_, TimeGrid_ and Status_ come only from the first data row. With a
                // header and no data rows, indexing [0] throws, and the catch below reports it.
                ResultSummaryInfo_.ScenNum_ = Convert.ToInt32(ResultInfoFileList_[0].SCENARIO_NUM_);
                ResultSummaryInfo_.ShockNum_ = ResultInfoFileList_.GroupBy(i => i.SHOCK_NAME_, (key, group) => group.First()).ToArray().Length;  // SHOCK 이름
                ResultSummaryInfo_.Date_ = ResultInfoFileList_[0].REF_DT_;
                ResultSummaryInfo_.TimeGrid_ = Convert.ToInt32(ResultInfoFileList_[0].T_COUNT_);
                // 24-hour clock, so the text sorts in time order.
                ResultSummaryInfo_.UpdatedTime_ = File.GetLastWriteTime(result_path + str_file_name).ToString("yyyy-MM-dd HH:mm:ss");
                ResultSummaryInfo_.Status_ = ResultInfoFileList_[0].STATUS_;
                // The result folder's size in MB, computed twice: once as a number and once as
                // display text.
                ResultSummaryInfo_.UsingStorage_ = FileSystemUtil.DirectorySize(new DirectoryInfo(result_path), true, FileSystemUtil.Size.MB);
                ResultSummaryInfo_.UsingStorageStr_ = FileSystemUtil.DirectorySizeStr(new DirectoryInfo(result_path), true, FileSystemUtil.Size.MB);
            }
            catch (Exception e)
            {
                // Any read, parse or conversion failure goes to the output panel instead of
                // propagating. Summary fields set before the failure stay set.
                MainWindow.OutputViewModel_.addException(e);
            }
        }
        public void load_from_db()
        {

        }
        public override Control view()
        {
            ScenarioInfoResultView _scenarioInfoResultView = new ScenarioInfoResultView();
            // read_result receives this object and fills the view from it.
            _scenarioInfoResultView.read_result(this);
            return _scenarioInfoResultView;
        }
        public void regist_result_db()
        {
        }

        public void delete_result()
        {
            {
                String result_path = SystemVariable.ScenResultPath_ + "\\" + ScenarioSetName_ + "\\" + ScenarioID_ + "\\" + ResultID_ + "\\";
                if (System.IO.Directory.Exists(result_path))
                {
                    // Recursive delete removes everything under the result folder. If the folder
                    // does not exist, nothing happens.
                    System.IO.Directory.Delete(result_path, true);
                }
            }
        }

        public static string ResultPath(string setname, string scenname, string resultname)
        {
            // No trailing separator, e.g. ("S", "A", "R") gives ScenResultPath_\S\A\R.
            String result_path = SystemVariable.ScenResultPath_ + "\\" + setname + "\\" + scenname + "\\" + resultname;
            return result_path;
        }
        public string result_path()
        {
            // Used in the constructor to point OpenResultFolderCommand_ at this result's folder.
            return ResultPath(this.ScenarioSetName_, this.ScenarioID_, this.ResultID_);
        }
    }
}
