using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Top-level "Results" section of a scenario (index 6): the runs found under
    /// ScenResultPath_\set\scenario, one folder per result ID. It is not part of the scenario
    /// text.
    /// </summary>
    public class ResultsSection : Section
    {
        public ResultsSection()
        {
            SectionName_ = "Results";
            Name_ = "Results";
            ResultSummaryInfoList_ = new ObservableCollection<ScenarioInfoResult.ResultSummaryInfo>();
            Image_ = Application.Current.TryFindResource("results_section_icon") as BitmapImage;
            CountVisiblility_ = true;
        }

        public ObservableCollection<ScenarioInfoResult.ResultSummaryInfo> ResultSummaryInfoList_ { get; set; }

        public int ResultNum_
        {
            get { return ResultSummaryInfoList_.Count; }
            set { RaisePropertyChanged("ResultNum_"); }
        }

        public override string ScenID()
        {
            return ((ScenarioInfo)Parent_).ID_;
        }

        public override string ScenName()
        {
            return ((ScenarioInfo)Parent_).Name_;
        }

        public string ScenSetName()
        {
            return ((ScenarioInfo)Parent_).ScenSetName_;
        }

        /// <summary>
        /// Lists every run folder of the scenario, each read from its RESULTINFO.TXT. A scenario
        /// without results gives an empty list.
        /// </summary>
        public void load_results(string setName, string scenID)
        {
            SectionList_.Clear();
            ResultSummaryInfoList_.Clear();

            DirectoryInfo scenDir = new DirectoryInfo(SystemVariable.ScenResultPath_ + "\\" + setName + "\\" + scenID);
            if (scenDir.Exists)
            {
                foreach (DirectoryInfo resultDir in scenDir.GetDirectories().OrderBy(d => d.Name))
                {
                    ScenarioInfoResult result = new ScenarioInfoResult(setName, scenID, resultDir.Name) { Parent_ = this };
                    result.load_from_resultinfofile();
                    SectionList_.Add(result);
                    ResultSummaryInfoList_.Add(result.ResultSummaryInfo_);
                }
            }

            ResultNum_ = ResultSummaryInfoList_.Count;
            ChildCount_ = ResultNum_;
        }

        /// <summary>
        /// Deletes the run's folder and drops it from the lists.
        /// </summary>
        public void remove_result(ScenarioInfoResult result)
        {
            result.delete_result();
            SectionList_.Remove(result);
            ResultSummaryInfoList_.Remove(result.ResultSummaryInfo_);
            ResultNum_ = ResultSummaryInfoList_.Count;
            ChildCount_ = ResultNum_;
        }

        /// <summary>
        /// Results are not written into the scenario text.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            return "";
        }

        public override void editor_build()
        {
            ChildCount_ = ResultNum_;
        }

        public override System.Windows.Controls.Control view()
        {
            View_ = new ResultsSectionView();
            IsViewLoaded_ = true;
            ((ResultsSectionView)View_).read_results(this);
            return View_;
        }

        /// <summary>
        /// The result IDs of the scenario.
        /// </summary>
        public override JObject build_json()
        {
            JObject result = new JObject();
            result["results"] = new JArray(ResultSummaryInfoList_.Select(r => r.ID_));
            return result;
        }
    }
}
