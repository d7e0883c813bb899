/*
 * Report settings types that carry no data, and SystemVariables, a static holder for the parsed
 * arguments that derives the common template directory from them and names the common chart
 * template file.
 */
namespace XenReportBuilder
{
    public class ReportSettings
    {

    }

    public class XenValidationTestReportSettings : ReportSettings
    {
        public XenValidationTestReportSettings()
        {
            
        }
    }

    public class SystemVariables
    {
        public static ValidTestArguments Arguments_ { get; set; }
        public static string CommonTemplateDir
        {
            get
            {
                // Arguments_ must be set first, as Program.Main does; otherwise this access throws
                // NullReferenceException.
                return Arguments_.reportInfo.CommonTemplateFilesDir;
            }
        }

        public static string CommonChartTemplateFileName
        {
            get
            {
                return "common_chart_template.js";
            }
        }
    }

    public class TestModel
    {
        public TestModel()
        {
            Name = "testname";
        }
        public string Name { get; set; }
    }
}
