/*
 * Tests the CIR1F market-consistent calibration panel three ways. First, cap market data loaded
 * from a JSON surface file become calibration instruments in the process text. Second, a chosen
 * calibration tool survives a write-and-read round trip. Third, an engine result file is listed
 * and loaded, and one of its iterations is applied. WriteCapSurface and CapCalibration build the
 * fixture: a surface file in a new folder, loaded into a CapVolSurfaceMarketData at one date, then
 * handed to a new panel. Text round trips strip line breaks, pass the text to Section.read_input
 * and rebuild a fresh panel with editor_build on the resulting KeyMap_.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// The CIR1F market-consistent calibration: cap market data from a user-data file, the
    /// calibration block of the process text, and a result file of the engine.
    /// </summary>
    public class CalibrationTests
    {
        /// <summary>
        /// Writes a cap volatility surface as JSON in the name, data and date layout the
        /// market-data loader reads, and returns its path. It holds one date, two tenors and two
        /// strike rows with one vol per tenor, which makes 2 × 2 = 4 vol points; the first test
        /// relies on that count.
        /// </summary>
        static string WriteCapSurface(string dir)
        {
            var surface = new JObject
            {
                ["name"] = "capvol",
                ["data"] = new JObject
                {
                    ["2024-03-29"] = new JObject
                    {
                        ["tenors"] = new JArray("1Y", "2Y"),
                        ["values"] = new JArray(
                            new JObject { ["strike"] = 0.03, ["vols"] = new JArray(0.20, 0.22) },
                            new JObject { ["strike"] = 0.04, ["vols"] = new JArray(0.21, 0.23) })
                    }
                }
            };
            string path = Path.Combine(dir, "capvol.json");
            File.WriteAllText(path, surface.ToString());
            return path;
        }

        /// <summary>
        /// Builds a panel whose cap market-data list comes from the surface file. The date given to
        /// load_date is the only date key in the file, so its four points are the values handed to
        /// the panel.
        /// </summary>
        static CIR1FParameterMarketConsistentCalibrationViewModel CapCalibration(string dir)
        {
            var market = new CapVolSurfaceMarketData();
            market.load_parameter_from_file(new FileInfo(WriteCapSurface(dir)));
            market.load_date(new DateTime(2024, 3, 29));

            var vm = new CIR1FParameterMarketConsistentCalibrationViewModel();
            // setMarketData fills MarketDataList_ with one row per tenor and strike point of the
            // loaded date.
            vm.CapMarketDataCalibrationViewModel_.setMarketData(market);
            return vm;
        }

        [Fact]
        public void Cap_market_data_from_a_file_become_the_calibration_instruments_of_the_text()
        {
            var vm = CapCalibration(ScenarioTestFiles.NewDir("cap"));
            // Two tenors times two strikes gives four rows.
            Assert.Equal(4, vm.CapMarketDataCalibrationViewModel_.MarketDataList_.Count);
            // Unticking one row should leave it out of the instruments, which is why three tool
            // blocks are expected below.
            vm.CapMarketDataCalibrationViewModel_.MarketDataList_[1].Using_ = false;
            var data = (CIR1FCalibrationParameterData)vm.ParameterData_;
            // Both changes must appear in the written text and come back when the text is re-read.
            data.Alpha_.Fix_ = true;
            data.Sigma_.InitialValue_ = 0.015;

            // Turns the rows still in use into calibration tools, which build_contents then writes
            // as [CALIBRATIONTOOL] blocks.
            vm.get_calibrationtool_from_marketdatavm();
            string text = vm.build_contents(new BuildError());

            Assert.Contains("CALIBRATION_TOOL=CAP;", text);
            Assert.Contains("CALIBRATION_ALPHA_FIX=True;", text);
            Assert.Contains("CALIBRATION_R0_FIX=False;", text);
            // Splitting on the marker gives one more piece than there are markers: four rows less
            // the unticked one leaves three blocks.
            Assert.Equal(3, text.Split(new[] { "[CALIBRATIONTOOL]" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("CAP_VOL_TENOR=1Y;", text);
            // Strike 0.04 with vol 0.23 belongs to the surface's second strike row, which is still
            // in use.
            Assert.Contains("CAP_VOL_STRIKE=0.04;", text);
            Assert.Contains("CAP_VOL_VALUE=0.23;", text);

            // The parameter block reads back into a fresh panel.
            var back = new CIR1FParameterMarketConsistentCalibrationViewModel();
            var section = new Section();
            // Only the text before the first tool marker is read back, so the parameter keys are
            // parsed without the tool blocks.
            section.read_input(text.Substring(0, text.IndexOf("[CALIBRATIONTOOL]")).Replace(Environment.NewLine, ""));
            back.editor_build(section.KeyMap_);
            var backData = (CIR1FCalibrationParameterData)back.ParameterData_;
            Assert.True(backData.Alpha_.Fix_);
            Assert.False(backData.R0_.Fix_);
            Assert.Equal(0.015, backData.Sigma_.InitialValue_);
        }

        [Fact]
        public void A_swaption_calibration_reopens_as_swaption()
        {
            // Setting CurrentTool_ alone picks the tool; no market data are loaded.
            var vm = new CIR1FParameterMarketConsistentCalibrationViewModel() { CurrentTool_ = "Swaption" };
            var section = new Section();
            section.read_input(vm.build_contents(new BuildError()).Replace(Environment.NewLine, ""));

            var back = new CIR1FParameterMarketConsistentCalibrationViewModel();
            back.editor_build(section.KeyMap_);
            // The reopened panel writes SWAPTION, so the tool choice survived the round trip.
            Assert.StartsWith("CALIBRATION_TOOL=SWAPTION;", back.build_contents(new BuildError()));
        }

        [Fact]
        public void A_result_file_loads_and_the_chosen_iteration_gives_the_values_to_apply()
        {
            string dir = ScenarioTestFiles.NewDir("calires");
            // pars builds one iteration's parameter object. tools builds a one-instrument list
            // whose error is model minus market value, e.g. 0.19 - 0.2 = -0.01.
            Func<double, double, double, double, JObject> pars = (r0, a, l, s) =>
                new JObject { ["R0"] = r0, ["ALPHA"] = a, ["LONGTERM"] = l, ["SIGMA"] = s };
            Func<int, double, JArray> tools = (seq, model) => new JArray(new JObject
            {
                ["seq"] = seq, ["name"] = "CAP_1Y_0.03", ["type"] = "CAP", ["refindex"] = "CD91",
                ["market_value"] = 0.2, ["model_value"] = model, ["error"] = model - 0.2
            });
            // The result holds the final parameters (initial value, result and fixed flag), the
            // final tools, and one entry per iteration with its own parameters and tools.
            // Iteration 0 carries the starting values and iteration 1 the final ones.
            var result = new JObject
            {
                ["calibrated_parameter"] = new JObject
                {
                    ["R0"] = new JObject { ["initialvalue"] = 0.02, ["resultvalue"] = 0.021, ["fixed"] = false },
                    ["ALPHA"] = new JObject { ["initialvalue"] = 0.1, ["resultvalue"] = 0.1, ["fixed"] = true },
                    ["LONGTERM"] = new JObject { ["initialvalue"] = 0.03, ["resultvalue"] = 0.032, ["fixed"] = false },
                    ["SIGMA"] = new JObject { ["initialvalue"] = 0.01, ["resultvalue"] = 0.012, ["fixed"] = false }
                },
                ["calibration_tools"] = tools(1, 0.19),
                ["iteration_results"] = new JArray(
                    new JObject { ["iternum"] = 0, ["err"] = 0.05, ["parameter"] = pars(0.02, 0.1, 0.03, 0.01), ["calibration_tools"] = tools(1, 0.15) },
                    new JObject { ["iternum"] = 1, ["err"] = 0.01, ["parameter"] = pars(0.021, 0.1, 0.032, 0.012), ["calibration_tools"] = tools(1, 0.19) })
            };
            // The file name without its extension is what the results list shows as Name_, as
            // asserted below.
            File.WriteAllText(Path.Combine(dir, "S1_CIR_20240329.json"), result.ToString());

            var vm = new CIR1FParameterMarketConsistentCalibrationViewModel();
            vm.CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(dir);
            // DataDir_ has to be set before load_total_result, which lists the result files found
            // there.
            vm.CalibrationResultsViewModel_.load_total_result();
            CalibrationResultFile file = vm.CalibrationResultsViewModel_.CalibrationResultList_.Single();
            Assert.Equal("S1_CIR_20240329", file.Name_);

            // Reads the chosen file into CalibrationResultsViewModel_.CalibrationParameterData_.
            vm.CalibrationResultsViewModel_.load_calibration_result(file);
            var loaded = (CIR1FCalibrationParameterData)vm.CalibrationResultsViewModel_.CalibrationParameterData_;
            // 0.032 is LONGTERM's resultvalue and the fixed flag comes from ALPHA's entry.
            Assert.Equal(0.032, loaded.LongTerm_.ResultValue_);
            Assert.True(loaded.Alpha_.Fix_);
            // The tool's CAP type yields a CapCalibrationTool; the file's single tool gives a
            // single entry.
            CapCalibrationTool tool = Assert.IsType<CapCalibrationTool>(loaded.CalibrationToolList_.Single());
            Assert.Equal(0.19, tool.Results_.ModelValue_);
            // A tool read from a result is written back with the process text.
            Assert.Contains("CALIBRATION_TOOL_TYPE=CAP;", tool.build_contents(new BuildError()));

            // Picking the first iteration puts its values in place of the final ones.
            loaded.load_iterationresult_from_json(file.IterationResultDataList_[0].JsonData_);
            // Iteration 0 had LONGTERM 0.03 and model value 0.15, replacing 0.032 and 0.19. The
            // tool object is updated in place, since the earlier tool reference now shows 0.15.
            Assert.Equal(0.03, loaded.LongTerm_.ResultValue_);
            Assert.Equal(0.15, tool.Results_.ModelValue_);

            // copy_parameter moves the loaded values into the panel's own parameter data. Done
            // after choosing iteration 0, it gives that iteration's R0 0.02, LONGTERM 0.03 and
            // SIGMA 0.01.
            vm.ParameterData_.copy_parameter(loaded);
            var applied = (CIR1FCalibrationParameterData)vm.ParameterData_;
            Assert.Equal(0.02, applied.R0_.ResultValue_);
            Assert.Equal(0.03, applied.LongTerm_.ResultValue_);
            Assert.Equal(0.01, applied.Sigma_.ResultValue_);
        }
    }
}
