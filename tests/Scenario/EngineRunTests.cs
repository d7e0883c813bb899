/*
 * Runs the scenario engine executable end to end on a scenario built from the install template,
 * then parses the result it writes. The template's placeholder is replaced with the scenario id,
 * and the file is written to the temp input folder under a fresh root. XEN_INSTALL_ROOT points the
 * engine at that root, and the test then finds scen_result/SET1/SCEN1/RESULT1/RESULTINFO.TXT under
 * it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// A scenario made from the new-scenario template goes to the engine stand-in the way
    /// ExecuteExe.scenario_file_temp sends it, and what comes back reads as results.
    /// ExecuteManager itself reports to MainWindow's output pane, so the engine is started here
    /// with the arguments it builds.
    /// </summary>
    public class EngineRunTests
    {
        [Fact]
        public void A_scenario_from_the_template_comes_back_from_the_engine_as_readable_results()
        {
            string root = ScenarioTestFiles.NewDir("engine");
            string template = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scen_input_file", "template", "scen_template.xen"));
            string tempDir = Path.Combine(root, "scen_input_file", "temp");
            Directory.CreateDirectory(tempDir);
            string fileName = "SCEN1_20240329100000.xen";
            File.WriteAllText(Path.Combine(tempDir, fileName), template.Replace("TESTSCENTEMPLATEID", "SCEN1"));

            var psi = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "ScenarioGeneratorExe.exe"),
                "--scenario_file_temp --setname=" + ExecuteManager.QuoteArgument("SET1") + " --scenariofilename=" + ExecuteManager.QuoteArgument(fileName));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.WorkingDirectory = AppContext.BaseDirectory;
            psi.Environment["XEN_INSTALL_ROOT"] = root;
            using (Process p = Process.Start(psi))
            {
                // Reading standard output to the end before WaitForExit keeps the child from
                // blocking on a full pipe while the test waits for it to exit.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Contains("1> KOSPI200 BASE", output);
            }

            string info = Path.Combine(root, "scen_result", "SET1", "SCEN1", "RESULT1", "RESULTINFO.TXT");
            // Skip(1) drops the header line, and Single fails unless exactly one result row
            // follows.
            ResultInfoFile file = File.ReadAllLines(info).Skip(1).Select(l => new ResultInfoFile(l)).Single();
            Assert.Equal("KOSPI200", file.REF_INDEX_CD_);
            Assert.Equal("COMPLETE", file.STATUS_);
            file.read_file();
            file.analysis();
            Assert.Equal(100, file.RowCount);
            Assert.Equal(121, file.ColumnCount);
            Assert.Equal(100.0, file.Average_[0].Y, 9);
            // A maximum above the minimum at the last step, column 120, shows that the generated
            // paths spread apart.
            Assert.True(file.Max_[120].Y > file.Min_[120].Y);
        }
    }
}
