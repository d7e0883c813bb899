using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// A stored result whose folder may hold a validation report: this program's ScenarioInfoResult
    /// and DorteVia's.
    /// </summary>
    public interface IResultFolder
    {
        string result_path();
    }

    /// <summary>
    /// Opens the validation report that XenReportBuilder wrote into the "report" folder of a
    /// result; enabled only when that folder holds an HTML page.
    /// </summary>
    public class ValidTestReportCommand : ICommand
    {
        public ValidTestReportCommand(IResultFolder owner)
        {
            CommandOwner_ = owner;
        }

        public IResultFolder CommandOwner_ { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return ReportExist();
        }

        public void Execute(object parameter)
        {
            ShowReport(CommandOwner_.result_path());
        }

        public bool ReportExist()
        {
            return ReportFile(CommandOwner_.result_path()) != null;
        }

        /// <summary>
        /// The first HTML page in resultPath\report, or null.
        /// </summary>
        public static string ReportFile(string resultPath)
        {
            string reportDir = Path.Combine(resultPath, "report");
            if (Directory.Exists(reportDir) == false)
                return null;
            return Directory.GetFiles(reportDir, "*.html").OrderBy(f => f).FirstOrDefault();
        }

        /// <summary>
        /// Opens the report page of a result folder in the default browser.
        /// </summary>
        public static void ShowReport(string resultPath)
        {
            string report = ReportFile(resultPath);
            if (report == null)
            {
                MainWindow.OutputViewModel_.addWarning("report doesn't exist : " + resultPath);
                return;
            }
            Process.Start(report);
        }
    }
}
