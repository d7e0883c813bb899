using System;
using System.Collections.Generic;
using System.IO;
using XenInstallerDLL;

namespace XenCommon
{
    /// <summary>
    /// One result of a generation: the folder ScenResultPath_\set\scen\result that the engine
    /// writes, with RESULTINFO.TXT (a header line, then one '|'-separated row per output file)
    /// and the binary files its rows name.
    /// </summary>
    public class XenResultInfo
    {
        public const string ResultInfoFileName_ = "RESULTINFO.TXT";

        public XenResultInfo(string scenarioSetName, string scenarioID, string resultID)
        {
            ScenarioSetName_ = scenarioSetName;
            ScenarioID_ = scenarioID;
            ResultID_ = resultID;
            ResultInfoFileList_ = new List<XenResultFile>();
            TimeGrid_ = new XenTimeGrid();
        }

        public string ScenarioSetName_ { get; set; }
        public string ScenarioID_ { get; set; }
        public string ResultID_ { get; set; }
        public List<XenResultFile> ResultInfoFileList_ { get; set; }
        public XenTimeGrid TimeGrid_ { get; set; }

        public string result_path()
        {
            return ProgramPath.ScenResultPath_ + "\\" + ScenarioSetName_ + "\\" + ScenarioID_ + "\\" + ResultID_;
        }

        /// <summary>
        /// A result without RESULTINFO.TXT leaves the list and the time grid empty. The time grid
        /// is taken from the first row: T_COUNT_ steps of 1 / STEP_PER_YEAR_ years.
        /// </summary>
        public void load_from_resultinfofile()
        {
            ResultInfoFileList_.Clear();
            TimeGrid_ = new XenTimeGrid();

            string path = result_path() + "\\" + ResultInfoFileName_;
            if (!File.Exists(path))
                return;

            using (StreamReader sr = File.OpenText(path))
            {
                string line = sr.ReadLine();  // header
                while ((line = sr.ReadLine()) != null)
                {
                    ResultInfoFileList_.Add(new XenResultFile(line));
                }
            }

            if (ResultInfoFileList_.Count > 0)
            {
                TimeGrid_ = new XenTimeGrid(Convert.ToInt32(ResultInfoFileList_[0].T_COUNT_), Convert.ToInt32(ResultInfoFileList_[0].STEP_PER_YEAR_));
            }
        }
    }

    /// <summary>
    /// The simulation time grid in years: t_i = i / stepPerYear for i below tCount.
    /// </summary>
    public class XenTimeGrid
    {
        public XenTimeGrid()
        {
            Times_ = new List<double>();
        }

        public XenTimeGrid(int tCount, int stepPerYear)
        {
            Times_ = new List<double>(tCount);
            for (int i = 0; i < tCount; i++)
            {
                Times_.Add((double)i / stepPerYear);
            }
        }

        public List<double> Times_ { get; set; }
    }
}
