/*
 * Starts the external generator or report executable as a child process, waits for it to exit, and
 * streams its standard output into the main window's output view. The ExecuteExe wrappers build
 * arguments with QuoteArgument and call excute(mode, argument) or excute_report on a new instance.
 * Both reuse the instance's selProcess: they close it, fill in StartInfo, start it and block on
 * WaitForExit. Unless the static ConsoleDebugRun_ is set, output is redirected and read
 * asynchronously. Each line goes to SortOutputHandler, which picks a per-generation log by
 * ScenarioGenOrder_ or falls back to the general output.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

using System.Windows;

using ScenarioGenerator;

namespace ScenarioGenerator
{
    public class ExecuteManager
    {
        /// <summary>
        /// One Process object per manager, reconfigured and restarted by each excute or
        /// excute_report call after Close.
        /// </summary>
        public Process selProcess = new Process();
        /// <summary>
        /// Static, so switching it affects every manager; when true the child's output is not
        /// redirected and no handlers are attached.
        /// </summary>
        public static bool ConsoleDebugRun_ = false;
        public int ScenarioGenOrder_ = 0;

        public ExecuteManager()
        {
        }

        /// <summary>
        /// Wraps value in double quotes so the child's standard Windows argument parser reads it
        /// back as one unchanged argument. Backslashes are counted rather than copied because their
        /// meaning depends on what follows. Before a quote each is doubled and one more escapes the
        /// quote; before the closing quote they are doubled; elsewhere they stay as they are.
        /// </summary>
        public static string QuoteArgument(string value)
        {
            // Null and empty both become a pair of quotes, so the flag still receives an explicit
            // empty value.
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }

            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;

            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    // Example: a\"b becomes "a\\\"b", with three backslashes and then the quote,
                    // which parses back to a\"b.
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(ch);
                }

                backslashes = 0;
            }

            // Trailing backslashes are doubled so they do not escape the closing quote: C:\dir\
            // becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');

            return sb.ToString();
        }

        /// <summary>
        /// Launches the generator through the shell with the fixed input file name as its argument
        /// and waits for it; output is not captured.
        /// </summary>
        public void excute()
        {
            string argument = "scenario_input.txt";

            ProcessStartInfo psi = new ProcessStartInfo("ScenarioGeneratorExe.exe ", argument);
            psi.RedirectStandardOutput = false;
            psi.UseShellExecute = true;
            psi.CreateNoWindow = false;

            Process p = new Process();
            
            try
            {
                using (Process exeProcess = Process.Start(psi))
                {
                    exeProcess.WaitForExit();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        public int excute(string mode, string argument)
        {
            int retCode = -1;

            try
            {
                if (selProcess != null)
                {
                    // Close frees resources from any earlier run on this instance, so StartInfo
                    // can be reconfigured and Start called again.
                    selProcess.Close();
                }

                selProcess.StartInfo.FileName = "ScenarioGeneratorExe.exe";
                // The mode becomes the first flag: mode calibrate with --calibrateid="C1" gives
                // --calibrate --calibrateid="C1".
                selProcess.StartInfo.Arguments = "--" + mode + " " + argument;

                if (ConsoleDebugRun_ == false)
                {
                    selProcess.StartInfo.CreateNoWindow = true;
                    selProcess.StartInfo.UseShellExecute = false;
                    selProcess.StartInfo.RedirectStandardOutput = true;

                    selProcess.EnableRaisingEvents = true;
                    // The handler is added on each call; the ExecuteExe wrappers create a new
                    // manager per run.
                    selProcess.OutputDataReceived += new DataReceivedEventHandler(SortOutputHandler);
                }

                MainWindow.OutputViewModel_.addOutput("arguments : " + selProcess.StartInfo.Arguments);
                selProcess.Start();
                if (ConsoleDebugRun_ == false)
                {
                    // Asynchronous reading may only begin after Start and needs the redirected
                    // stream, hence the same condition as above.
                    selProcess.BeginOutputReadLine();
                }
                // Blocks the calling thread until the child exits; with redirected output this
                // parameterless wait also lets the asynchronous reads reach end of stream.
                selProcess.WaitForExit();

                return retCode;
            }
            catch (Exception e)
            {
                // Failures such as a missing executable at Start are written to the output pane
                // instead of being thrown; the caller only sees the return value.
                MainWindow.OutputViewModel_.addOutput(e.Message);
                MainWindow.OutputViewModel_.addOutput("*************** Fail Generating ***************");
                return retCode;
            }
        }

        public int excute_report(string argument)
        {
            int retCode = -1;

            try
            {
                if (selProcess != null)
                {
                    selProcess.Close();
                }

                selProcess.StartInfo.FileName = "XenReportBuilder.exe";
                // The argument is the entire command line, with no mode flag in front.
                selProcess.StartInfo.Arguments = argument;

                if (ConsoleDebugRun_ == false)
                {
                    selProcess.StartInfo.CreateNoWindow = true;
                    selProcess.StartInfo.UseShellExecute = false;
                    selProcess.StartInfo.RedirectStandardOutput = true;

                    selProcess.EnableRaisingEvents = true;
                    selProcess.OutputDataReceived += new DataReceivedEventHandler(SortOutputHandler);
                    // Exited is raised only because EnableRaisingEvents is set here, so the end
                    // banner appears only in non-debug runs.
                    selProcess.Exited += selProcess_Exited;
                }

                MainWindow.OutputViewModel_.addOutput("-------------- Start Report Generating --------------");
                MainWindow.OutputViewModel_.addOutput("");
                MainWindow.OutputViewModel_.addOutput("arguments : " + selProcess.StartInfo.Arguments);
                selProcess.Start();
                if (ConsoleDebugRun_ == false)
                {
                    selProcess.BeginOutputReadLine();
                }
                selProcess.WaitForExit();

                return retCode;
            }
            catch (Exception e)
            {
                MainWindow.OutputViewModel_.addOutput(e.Message);
                MainWindow.OutputViewModel_.addOutput("*************** Fail Report Generating ***************");
                return retCode;
            }
        }

        void selProcess_Exited(object sender, EventArgs e)
        {
            MainWindow.OutputViewModel_.addOutput("-------------- End Report Generating --------------");
        }

        private void SortOutputHandler(object sender, DataReceivedEventArgs e)
        {
            // e.Data is null once the output stream ends; that value is passed on as is. A run with
            // no log of its own (a calibration, or before any generate set up the logs) goes to
            // the output pane only; addGenerateStatus would throw on this reader thread.
            if (ScenarioGenOrder_ < MainWindow.OutputViewModel_.LogOutPutList_.Count)
                MainWindow.OutputViewModel_.addGenerateStatus(ScenarioGenOrder_, e.Data);
            else
                MainWindow.OutputViewModel_.addOutput(e.Data);
        }
    }

}
