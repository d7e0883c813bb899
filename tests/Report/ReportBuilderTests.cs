/*
 * Runs the report builder executable under Mono against an install and a scenario result folder
 * made on the fly, then checks the HTML and JavaScript it writes. Install runs the installer into
 * a temporary root, and MakeResult writes seven binary result files together with their index and
 * input description. WriteArguments adapts the shipped arguments file, and RunUnderMono starts the
 * process with the install root in its environment. Expected data arrays are rebuilt from the same
 * numbers MakeResult wrote, averaged per time step, so the report text can be compared exactly. A
 * second test leaves out the install or the result and expects a message and no report folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using XenInstallerDLL;
using Xunit;

namespace Tests.Report
{
    /// <summary>
    /// 007 XenReportBuilder.exe run under Mono, as 004 starts it, on an install and a result folder
    /// made here: two models (KOSPI(200) GBM without an analytic file, KRWIRS HW1F), two shocks.
    /// </summary>
    [Collection("ProgramPath")]
    public class ReportBuilderTests : IDisposable
    {
        /// <summary>
        /// Three time points, two steps a year apart, give the grid 0, 0.5, 1; each file holds two
        /// scenarios of three doubles.
        /// </summary>
        const int TCount = 3, StepPerYear = 2, ScenarioNum = 2;
        readonly string dir_ = Path.Combine(Path.GetTempPath(), "report_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder exists only once Install or MakeResult has created something under it,
            // hence the check.
            if (Directory.Exists(dir_)) Directory.Delete(dir_, true);
        }

        /// <summary>
        /// Takes the build configuration from the name of the parent of the test output folder,
        /// then climbs up until a directory holding 007_XenReportBuilder appears; the loop expects
        /// that folder among the ancestors. The exe is then looked up in that project's net48
        /// output for the same configuration.
        /// </summary>
        static string ExeFolder()
        {
            // tests/bin/<Configuration>/net10.0 -> 007_XenReportBuilder/bin/<Configuration>/net48
            DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string configuration = bin.Parent.Name;
            DirectoryInfo root = bin;
            while (!Directory.Exists(Path.Combine(root.FullName, "007_XenReportBuilder"))) root = root.Parent;
            return Path.Combine(root.FullName, "007_XenReportBuilder", "bin", configuration, "net48");
        }

        string Install()
        {
            string root = Path.Combine(dir_, "xenbin");
            // The previous value, possibly null, is restored in finally even if install throws;
            // setting null removes the variable.
            string previous = Environment.GetEnvironmentVariable(ProgramPath.RootSettingName_);
            Environment.SetEnvironmentVariable(ProgramPath.RootSettingName_, root);
            try { new XenarixInstall(root).install(); }
            finally { Environment.SetEnvironmentVariable(ProgramPath.RootSettingName_, previous); }
            return root;
        }

        /// <summary>
        /// Doubles go out back to back with no header, one record after another, as BinaryWriter
        /// writes them (8 bytes each, little-endian), so a file of 2 records of 3 steps is 48
        /// bytes.
        /// </summary>
        static void WriteRecords(string path, IEnumerable<double[]> records)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                foreach (double[] r in records) foreach (double v in r) w.Write(v);
        }

        /// <summary>
        /// Mean over the scenarios at each time index. For the first file (start 100) the records
        /// are 100, 112.5, 125 and 100, 112.75, 125.5, which gives 100, 112.625, 125.25.
        /// </summary>
        static double[] Average(double[][] records)
        {
            return Enumerable.Range(0, TCount).Select(t => records.Average(r => r[t])).ToArray();
        }

        static string JsArray(string name, double[] values)
        {
            // Builds the line the report is expected to contain: round-trip "R" formatting in the
            // invariant culture, ", " between values and a space before the bracket, for example
            // var t = [0, 0.5, 1 ];\n.
            return "var " + name + " = [" + string.Join(", ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture))) + " ];\n";
        }

        /// <summary>Writes RESULTINFO.TXT (CRLF), the binary files and INPUTINFO.json; returns the data it wrote per file.</summary>
        Dictionary<string, double[][]> MakeResult(string root)
        {
            // The result folder lies under scen_result/set/scenario/result, with the same names
            // that WriteArguments puts into resultInfo.
            string result = Path.Combine(root, "scen_result", "SET1", "SCEN1", "RESULT1");
            Directory.CreateDirectory(result);
            var data = new Dictionary<string, double[][]>();
            var rows = new List<string> { "REF_DT|RESULT_ID|RESULT_NM|SCENARIO_ID|SHOCK_NAME|SHOCK_SEQ|REF_INDEX_CD|MODEL_TYPE|CALCULATION|ORIGIN_CURRENCY|TARGET_CURRENCY|OUTPUT|CALC_TYPE|SCENARIO_NUM|T_COUNT|STEP_PER_YEAR|GEN_START_TIME|GEN_END_TIME|GEN_TYPE|STATUS_MESSAGE|STATUS|DESCRIPTION|FILEPATH" };
            // KOSPI(200) has no UNCONDITIONALEXPECTATION row, which is why the report has no
            // analytic data for it; the UP rows are written, but the report is expected to show
            // only BASE data.
            var files = new[] {
                new { Name = "KOSPI(200)", Type = "GBM", Shock = "BASE", Calc = "", Start = 100.0 },
                new { Name = "KOSPI(200)", Type = "GBM", Shock = "BASE", Calc = "RANDOMZ", Start = 0.5 },
                new { Name = "KOSPI(200)", Type = "GBM", Shock = "UP", Calc = "", Start = 110.0 },
                new { Name = "KRWIRS", Type = "HW1F", Shock = "BASE", Calc = "", Start = 0.02 },
                new { Name = "KRWIRS", Type = "HW1F", Shock = "BASE", Calc = "UNCONDITIONALEXPECTATION", Start = 0.021 },
                new { Name = "KRWIRS", Type = "HW1F", Shock = "BASE", Calc = "RANDOMZ", Start = -0.25 },
                new { Name = "KRWIRS", Type = "HW1F", Shock = "UP", Calc = "", Start = 0.03 },
            };
            for (int i = 0; i < files.Length; i++)
            {
                var f = files[i];
                // Record s at step t is Start × (1 + 0.125t) + 0.25 × s × t, so the scenarios
                // differ from step 1 on and an average differs from either record.
                double[][] records = Enumerable.Range(0, ScenarioNum).Select(s => Enumerable.Range(0, TCount).Select(t => f.Start * (1 + 0.125 * t) + 0.25 * s * t).ToArray()).ToArray();
                string path = Path.Combine(result, "file" + i + ".bin");
                WriteRecords(path, records);
                // Keyed as name|shock|calc, with an empty calc for the plain value file, for
                // example "KOSPI(200)|BASE|".
                data[f.Name + "|" + f.Shock + "|" + f.Calc] = records;
                // 23 pipe-separated fields in header order; SHOCK_SEQ is 0 for BASE and 1
                // otherwise, and FILEPATH is the absolute path just written.
                rows.Add(string.Join("|", "20200102", "RESULT1", "RESULT1", "SCEN1", f.Shock, f.Shock == "BASE" ? "0" : "1", f.Name, f.Type, f.Calc,
                    "KRW", "KRW", "VALUE", "SIMULATION", ScenarioNum, TCount, StepPerYear, "", "", "NORMAL", "", "DONE", "", path));
            }
            // Every row ends in CRLF, the last one included.
            File.WriteAllText(Path.Combine(result, "RESULTINFO.TXT"), string.Join("\r\n", rows) + "\r\n");
            JObject models = new JObject();
            // The model keys (KOSPI200) differ from the model names (KOSPI(200)); the expected
            // output uses the key for tab ids and array names and the name for the result rows.
            models["KOSPI200"] = new JObject { ["name"] = "KOSPI(200)", ["type"] = "GBM" };
            models["KRWIRS"] = new JObject { ["name"] = "KRWIRS", ["type"] = "HW1F" };
            JObject inputInfo = new JObject
            {
                ["enviroment"] = new JObject { ["SetName"] = "SET1", ["ScenName"] = "SCEN1", ["ResultName"] = "RESULT1", ["ReferenceDate"] = "2020-01-02T00:00:00",
                    ["SimulationNum"] = ScenarioNum.ToString(), ["RNDType"] = "SOBOL", ["RNDSKip"] = "32768", ["RNDSeed"] = 1, ["MAXYEAR"] = 1, ["FREQUENCY"] = "MONTH" },
                ["variables"] = new JObject(), ["exchanges"] = new JObject(), ["calculation"] = new JObject(), ["shocks"] = new JObject(),
                ["processes"] = new JObject { ["models"] = models, ["correlation"] = new JObject() },
                ["results"] = new JObject()
            };
            File.WriteAllText(Path.Combine(result, "INPUTINFO.json"), inputInfo.ToString());
            return data;
        }

        /// <summary>The default arguments that ship with 007, set up the way 004 does after a generation.</summary>
        string WriteArguments(string resultName)
        {
            // arguments.json comes from the validtest_template folder beside the built exe, so the
            // test runs with the defaults that build ships.
            JObject args = JObject.Parse(File.ReadAllText(Path.Combine(ExeFolder(), "validtest_template", "arguments.json")));
            args["resultInfo"]["SetName"] = "SET1";
            args["resultInfo"]["ScenName"] = "SCEN1";
            args["resultInfo"]["ResultName"] = resultName;
            // The report goes to dir_/report, which the failure test requires to be absent
            // afterwards.
            args["reportInfo"]["ReportOutputFilesDir"] = Path.Combine(dir_, "report");
            string path = Path.Combine(dir_, "report_arguments.json");
            File.WriteAllText(path, args.ToString());
            return path;
        }

        string RunUnderMono(string installRoot, string argumentsPath)
        {
            // The output is collected so that the assertions can show it when they fail.
            ProcessStartInfo info = new ProcessStartInfo("mono")
            {
                WorkingDirectory = ExeFolder(),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.ArgumentList.Add(Path.Combine(ExeFolder(), "XenReportBuilder.exe"));
            info.ArgumentList.Add(argumentsPath);
            // MONO_IOMAP=all lets Mono map Windows-style paths, with backslashes and mixed case,
            // onto the Linux file system.
            info.Environment["MONO_IOMAP"] = "all";
            info.Environment[ProgramPath.RootSettingName_] = installRoot;
            // A comma-decimal culture: the JS arrays must still use points.
            info.Environment["LANG"] = "de_DE.UTF-8";
            using (Process p = Process.Start(info))
            {
                // stderr is read asynchronously while stdout is read to its end, so neither pipe
                // can fill up and block the child process while the other is being drained.
                var stderr = p.StandardError.ReadToEndAsync();
                string stdout = p.StandardOutput.ReadToEnd();
                // Waits at most 180000 ms, three minutes.
                Assert.True(p.WaitForExit(180000), "XenReportBuilder did not finish");
                return stdout + stderr.Result;
            }
        }

        [Fact]
        public void Report_UnderMono_WritesTabsAndDataOfBothModels()
        {
            string root = Install();
            var data = MakeResult(root);

            string output = RunUnderMono(root, WriteArguments("RESULT1"));

            string report = Path.Combine(dir_, "report");
            // The main script is checked first, with the process output as the message, so a
            // failed run shows why it failed.
            Assert.True(File.Exists(Path.Combine(report, "validtest_main.js")), output);
            string html = File.ReadAllText(Path.Combine(report, "validtest.html"));
            string dataJs = File.ReadAllText(Path.Combine(report, "validtest_data.js"));
            string mainJs = File.ReadAllText(Path.Combine(report, "validtest_main.js"));

            // Tabs (Main first and active) and one pane per model; the summary reads the arguments.
            Assert.Contains("<li class=\"active\"><a data-toggle=\"tab\" href=\"#Main\">Main</a></li><li><a data-toggle=\"tab\" href=\"#KOSPI200\">KOSPI200</a></li><li><a data-toggle=\"tab\" href=\"#KRWIRS\">KRWIRS</a></li>", html);
            Assert.Contains("<div id=\"KOSPI200\" class=\"tab-pane\">", html);
            Assert.Contains("<div id=\"KRWIRS\" class=\"tab-pane\">", html);
            Assert.Contains("<tr><td>Result</td><td>RESULT1</td></tr>", html);
            Assert.Contains("<li>KOSPI(200) : GBM</li>", html);

            // Data: the time grid and the BASE averages; the missing analytic file leaves a comment line.
            Assert.StartsWith("// validation test data : SET1 / SCEN1 / RESULT1", dataJs);
            // Three steps at two per year: 0, 0.5 and 1.
            Assert.Contains("var t_grid = [0, 0.5, 1 ];\n", dataJs);
            // Only BASE averages appear, in the order analytic, average, random-z for each model;
            // KOSPI(200) gets the comment line in place of its analytic array.
            Assert.Contains("// no data exist : KOSPI(200)_ BASE\n" + JsArray("KOSPI200_aver_data", Average(data["KOSPI(200)|BASE|"]))
                + JsArray("KOSPI200_randomz_data", Average(data["KOSPI(200)|BASE|RANDOMZ"])), dataJs);
            Assert.Contains(JsArray("KRWIRS_analytic_data", Average(data["KRWIRS|BASE|UNCONDITIONALEXPECTATION"]))
                + JsArray("KRWIRS_aver_data", Average(data["KRWIRS|BASE|"]))
                + JsArray("KRWIRS_randomz_data", Average(data["KRWIRS|BASE|RANDOMZ"])), dataJs);

            // Main script: its template first, then each model's script.
            Assert.StartsWith("// validation test report script : RESULT1", mainJs);
            // The analytic chart call is still written for KOSPI200 even though its analytic data
            // line is absent.
            Assert.Contains("draw_model_chart(\"KOSPI200_analytic_aver_chart\"", mainJs);
            Assert.Contains("data: window[\"KRWIRS_aver_data\"]", mainJs);
        }

        [Theory]
        [InlineData(false, "RESULT1", "Xenarix is not installed")]
        [InlineData(true, "NO_SUCH_RESULT", "result does not exist")]
        public void Report_WithoutInstallOrResult_SaysWhyAndWritesNothing(bool installed, string resultName, string message)
        {
            // Without an install the root is an empty folder the installer never ran in, and
            // MakeResult still writes the result, so the install is the only thing missing; with
            // an install, the arguments name a result that was never written.
            string root = installed ? Install() : Path.Combine(dir_, "not_installed");
            Directory.CreateDirectory(root);
            MakeResult(root);

            string output = RunUnderMono(root, WriteArguments(resultName));

            Assert.Contains(message, output);
            // No report folder at all means the builder stopped before it created its output
            // directory.
            Assert.False(Directory.Exists(Path.Combine(dir_, "report")));
        }
    }
}
