/*
 * Wraps each ScenarioGeneratorExe run mode, plus the report builder, in a small class whose
 * execute() builds a quoted argument string and hands it to a new ExecuteManager. Most classes
 * read their inputs from public static fields, so a caller sets those fields first and then calls
 * execute(). scenario_file_temp and validtest_report_generate take parameters instead. Every call
 * blocks until the child process exits, and the mode name passed to excute becomes the leading
 * "--mode" flag.
 */
using ScenarioGenerator;

namespace ExecuteExe
{
    public class scenario
    {
        /// <summary>
        /// Static, so values persist between runs and are shared by every caller; a field left
        /// unset is passed as an empty quoted argument.
        /// </summary>
        public static string scenID = "";
        public static string refdate = "";

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            // Example: scenID "S 1" and an empty refdate give the command line --scenario
            // --scenarioid="S 1" --refdate="" once excute prefixes the mode.
            string argument = "--scenarioid=" + ExecuteManager.QuoteArgument(scenID);
            argument += " --refdate=" + ExecuteManager.QuoteArgument(refdate);

            excuteManager.excute("scenario", argument);
        }

    }

    public class calibrate
    {
        public static string calibrateID = "";

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            string argument = "--calibrateid=" + ExecuteManager.QuoteArgument(calibrateID);

            excuteManager.excute("calibrate", argument);
        }

    }

    public class scenario_file
    {
        public static string scenario_filename = "";

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            string argument = "--scenariofilename=" + ExecuteManager.QuoteArgument(scenario_filename);

            excuteManager.excute("scenario_file", argument);
        }

    }

    public class scenario_file_temp
    {
        public static int execute(string scenario_filename, string setname, int scenario_gen_order = 0)
        {
            ExecuteManager excuteManager = new ExecuteManager();
            // Set before excute so SortOutputHandler routes this run's output lines to the log at
            // this index; with the default 0 they go to the first log, or to the output pane if no
            // logs exist.
            excuteManager.ScenarioGenOrder_ = scenario_gen_order;

            string argument = " --setname=" + ExecuteManager.QuoteArgument(setname) + " --scenariofilename=" + ExecuteManager.QuoteArgument(scenario_filename);
            excuteManager.excute("scenario_file_temp", argument);

            // The child's outcome is not examined; 0 is returned whatever excute reports.
            return 0;
        }

    }

    public class scenario_file_temp_parallel
    {
        public static string scenario_filename = "";
        public static string setname = "";
        /// <summary>
        /// Written unquoted into --thread_num; 2 is passed when the caller sets nothing.
        /// </summary>
        public static int threadNum = 2;

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            string argument = " --setname=" + ExecuteManager.QuoteArgument(setname) + " --scenariofilename=" + ExecuteManager.QuoteArgument(scenario_filename) + " --thread_num=" + threadNum;
            excuteManager.excute("scenario_file_temp_parallel", argument);
        }

    }

    public class calibrate_file_temp
    {
        public static string calibrate_filename = "";

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            string argument = " --calibratefilename=" + ExecuteManager.QuoteArgument(calibrate_filename);
            excuteManager.excute("calibrate_file_temp", argument);
        }

    }

    public class calibrate_file
    {
        public static string calibrate_filename = "";

        public static void execute()
        {
            ExecuteManager excuteManager = new ExecuteManager();

            string argument = "--calibratefilename=" + ExecuteManager.QuoteArgument(calibrate_filename);

            excuteManager.excute("calibrate_file", argument);
        }

    }

    public class validtest_report_generate
    {
        /// <summary>
        /// The file path is quoted, so a path with spaces stays one argument. Always returns 0.
        /// </summary>
        public static int execute(string report_arguments_filepathname)
        {
            ExecuteManager excuteManager = new ExecuteManager();

            // The quoted path is the whole command line, because excute_report adds no mode flag.
            string argument = ExecuteManager.QuoteArgument(report_arguments_filepathname);
            excuteManager.excute_report(argument);

            return 0;

        }
    }

}
