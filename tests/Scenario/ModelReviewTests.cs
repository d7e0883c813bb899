/*
 * Runs the HW1F calibration through the engine executable and reads its result back. The panel's
 * block is placed after a process text and written as a .clb file under a new install root. The
 * engine runs on that file, and the result it leaves is read through the results panel.
 * XEN_INSTALL_ROOT is set to that root, and both the cali_temp input and the cali_result output
 * lie under it.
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
    /// The HW1F market-consistent calibration end to end: the calibration block its panel
    /// writes goes to the engine stand-in, and the result the engine writes reads back into the
    /// results panel.
    /// </summary>
    public class ModelReviewTests
    {
        [Fact]
        public void An_hw1f_calibration_comes_back_from_the_engine_as_a_readable_result()
        {
            var vm = new HullWhite1FParameterMarketConsistentCalibrationViewModel();
            var data = (HullWhite1FCalibrationParameterData)vm.ParameterData_;
            // The alpha and sigma term structures each get one 1Y point with an initial value.
            data.ParaAlphaCurve_.CalibrationParaTsCurveData_.Add(new CalibrationParaTsCurveData { Tenor_ = "1Y", InitValue_ = 0.05 });
            data.ParaSigmaCurve_.CalibrationParaTsCurveData_.Add(new CalibrationParaTsCurveData { Tenor_ = "1Y", InitValue_ = 0.01 });
            // One 2Y cap at strike 0.03 with market vol 0.2 becomes the only calibration tool.
            vm.CapMarketDataCalibrationViewModel_.MarketDataList_.Add(
                new CapMarketDataCalibrationViewModel.CapMarketData { Tenor_ = "2Y", Strike_ = 0.03, Value_ = 0.2, RefIndex_ = "CD91" });
            vm.get_calibrationtool_from_marketdatavm();

            // The model's own process text, then the panel's block, as calibrate_contents joins them.
            string root = ScenarioTestFiles.NewDir("hw1fcali");
            Directory.CreateDirectory(Path.Combine(root, "cali_temp"));
            // A minimal HW1F process with a two-point fitting curve, which the calibration block
            // follows.
            string process = "[PROCESS]\r\nNAME=HW;\r\nMODEL_TYPE=HULLWHITE1F;\r\nFITTING_CURVE_TENOR=1Y|5Y|;\r\nFITTING_CURVE_VALUE=0.03|0.035|;\r\n";
            // The file name and the CALIBRATION_ID line carry the same id.
            File.WriteAllText(Path.Combine(root, "cali_temp", "S1_HW_20240329100000.clb"),
                "CALIBRATION_ID=S1_HW_20240329100000;\r\n" + process + vm.build_contents(new BuildError()));

            var psi = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "ScenarioGeneratorExe.exe"),
                "--calibrate_file_temp --calibratefilename=" + ExecuteManager.QuoteArgument("S1_HW_20240329100000.clb"));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.Environment["XEN_INSTALL_ROOT"] = root;
            using (Process p = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps a full output pipe from stalling the
                // child process.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // The engine's output is the failure message if the exit code is not zero.
                Assert.True(p.ExitCode == 0, output);
            }

            // The result is looked for under cali_result by model and method folder.
            vm.CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(Path.Combine(root, "cali_result", "model", "hw1f", "mc"));
            vm.CalibrationResultsViewModel_.load_total_result();
            CalibrationResultFile file = vm.CalibrationResultsViewModel_.CalibrationResultList_.Single();
            vm.CalibrationResultsViewModel_.load_calibration_result(file);
            var result = (HullWhite1FCalibrationParameterData)vm.CalibrationResultsViewModel_.CalibrationParameterData_;
            Assert.Equal("1Y", result.ParaSigmaCurve_.CalibrationParaTsCurveData_.Single().Tenor_);
            // The tool's market value 0.2 is the one the panel sent.
            Assert.Equal(0.2, result.CalibrationToolList_.Single().Results_.MarketValue_);
            result.load_iterationresult_from_json(file.IterationResultDataList_[0].JsonData_);
            // After iteration 0 is loaded, sigma's result equals the 0.01 it started from.
            Assert.Equal(0.01, result.ParaSigmaCurve_.CalibrationParaTsCurveData_.Single().ResultValue_);
        }
    }
}
