/*
 * Shape of the argument JSON that drives report generation. resultInfo names the set, scenario and
 * result whose directory result_path builds, reportInfo lists template and output directories and
 * file names, and inputData names a model. Program.Main deserializes this JSON and stores the
 * result in SystemVariables.Arguments_, where template lookups read it.
 */
using Newtonsoft.Json;
using System.IO;
using XenInstallerDLL;

namespace XenReportBuilder
{
    public class ValidTestArguments
    {
        public ResultInfo resultInfo { get; set; }

        public ReportInfo reportInfo { get; set; }

        public InputData inputData { get; set; }

        public string result_path()
        {
            // Example: set "S", scenario "A" and result "R" give ScenResultPath_ followed by
            // \S\A\R. Throws if resultInfo was absent from the JSON and left null.
            return ProgramPath.ScenResultPath_ + @"\" + resultInfo.SetName + @"\" + resultInfo.ScenName + @"\" + resultInfo.ResultName;
        }

        public static ValidTestArguments GetDefaultArguments()
        {
            // The path is relative to the current working directory, not to the executable's
            // folder.
            string json = File.ReadAllText(@".\validtest_template\arguments.json");
            ValidTestArguments validTestArguments = JsonConvert.DeserializeObject<ValidTestArguments>(json);
            return validTestArguments;
        }


        public class ResultInfo
        {
            public string SetName { get; set; }
            public string ScenName { get; set; }
            public string ResultName { get; set; }
        }

        /// <summary>
        /// Directories and file names for templates and outputs; model_html and model_js combine
        /// ReportModelTemplateFilesDir with Type_ + ".html" or with
        /// ReportModelDefaultTemplateJsFileName.
        /// </summary>
        public class ReportInfo 
        {
            public string CommonTemplateFilesDir { get; set; }

            public string ReportModelTemplateFilesDir { get; set; }

            public string ReportTemplateFilesDir 
            {
                get;
                set;
            }

            public string ReportOutputFilesDir 
            {
                get;
                set;
            }

            public string ReportOutputHtmlFileName { get; set; }
            public string ReportDataOutputJsFileName { get; set; }
            public string ReportMainOutputJsFileName { get; set; }
            public string ReportTemplateHtmlFileName { get; set; }
            public string ReportModelTemplateHtmlFileName { get; set; }
            public string ReportDataTemplateJsFileName { get; set; }
            public string ReportMainTemplateJsFileName { get; set; }
            public string ReportModelDefaultTemplateHtmlFileName { get; set; }
            public string ReportModelMainSummaryTemplateHtmlFileName { get; set; }
            public string ReportModelDefaultTemplateJsFileName { get; set; }
        }

        public class Model
        {
            public string Name { get; set; }
        }

        public class InputData
        {
            public Model model { get; set; }
        }
    }
}
