/*
 * Round-trips market data through JSON loading and the process text, covering four cases. A vol
 * surface loads from JSON and reads back. An FX curve writes its tenors as entered. A correlation
 * matrix keeps rows and columns with their processes as they are moved, added or removed. A
 * parameter file can be loaded twice. Text round trips use build_contents, strip line breaks for
 * Section.read_input, then read back through editor_build or the key map.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    public class MarketDataJsonTests
    {
        [Fact]
        public void A_vol_surface_loads_from_json_and_its_keys_read_back()
        {
            var surface = new VolTsSurface() { Name_ = "SIGMA" };
            // Tenors label the columns; each values entry is one strike row with one vol per
            // tenor.
            surface.load_from_json(JObject.Parse(
                "{\"tenors\":[\"6M\",\"1Y\"],\"values\":[{\"strike\":90,\"vols\":[0.25,0.24]},{\"strike\":110,\"vols\":[0.21,0.2]}]}"));
            Assert.Equal(new[] { "6M", "1Y" }, surface.Tenors_);
            // Row 0 is strike 90, and index 1 is its 1Y vol, 0.24.
            Assert.Equal(0.24, surface.VolTsSurfaceData_[0].Values_[1]);

            string text = surface.build_contents(new BuildError());
            var section = new Section();
            section.read_input(text.Replace(System.Environment.NewLine, ""));
            var back = new VolTsSurface() { Name_ = "SIGMA" };
            back.editor_build(section.KeyMap_);

            Assert.Equal(surface.Tenors_, back.Tenors_);
            Assert.Equal(new[] { 90.0, 110.0 }, back.VolTsSurfaceData_.Select(r => r.Strike_));
            // Row 1 is strike 110 with vols 0.21 and 0.2.
            Assert.Equal(new[] { 0.21, 0.2 }, back.VolTsSurfaceData_[1].Volatilities_);
        }

        /// <summary>
        /// editor_build makes a FxCurveVariable, whose constructor needs WPF; its tenor list is
        /// read back as editor_build reads it, the text as entered.
        /// </summary>
        [Fact]
        public void An_fx_curve_writes_its_tenors_as_entered()
        {
            var curve = new FxTsCurve() { Name_ = "REF" };
            curve.FxTsCurveData_.Add(new FxTsCurveData { Tenor_ = "18M", Rate_ = 1300 });
            var section = new Section();
            section.read_input(curve.build_contents(new BuildError()).Replace(System.Environment.NewLine, ""));
            // parsingValue_list splits the stored list, and 18M comes back as written rather than
            // converted to years.
            Assert.Equal(new[] { "18M" }, section.KeyMap_["REF_CURVE_TENOR"].parsingValue_list());
        }

        [Fact]
        public void A_correlation_matrix_loads_from_json_and_moves_blocks_with_their_processes()
        {
            var corr = new CorrelationData();
            // Pairs absent from the JSON, such as HW with EQ1, are not given.
            corr.load_from_json(JObject.Parse(
                "{\"HW\":{\"HW\":1,\"EQ\":0.3},\"EQ\":{\"HW\":0.3,\"EQ\":1,\"EQ1\":0.5},\"EQ1\":{\"EQ\":0.5,\"EQ1\":1}}"));
            // Row 1 (EQ), column 0 (HW) is 0.3; row 0, column 2 (HW with EQ1) was absent and reads
            // as 0.
            Assert.Equal(0.3, corr.Matrix_[1].Data_[0].Value_);
            Assert.Equal(0, corr.Matrix_[0].Data_[2].Value_);

            // A two-factor process EQ (rows 1 and 2) moves above the one-factor HW (row 0).
            corr.swapPositionUp(1, 2, 0, 1);
            // The order becomes EQ, EQ1, HW. Row 0 is EQ's row reordered: EQ with itself 1, with
            // EQ1 0.5, with HW 0.3.
            Assert.Equal(new[] { "EQ", "EQ1", "HW" }, corr.CorrList_);
            Assert.Equal(new[] { 1.0, 0.5, 0.3 }, corr.Matrix_[0].Data_.Select(c => c.Value_));
            // HW, now last, keeps its values in the new order: 0.3 with EQ, 0 with EQ1, 1 with
            // itself.
            Assert.Equal(new[] { 0.3, 0.0, 1.0 }, corr.Matrix_[2].Data_.Select(c => c.Value_));

            // And back down below HW.
            corr.swapPositionDown(0, 2, 2, 1);
            Assert.Equal(new[] { "HW", "EQ", "EQ1" }, corr.CorrList_);
            Assert.Equal(new[] { 1.0, 0.3, 0.0 }, corr.Matrix_[0].Data_.Select(c => c.Value_));

            string text = corr.build_contents(new BuildError());
            Assert.Contains("CORR_LIST=HW|EQ|EQ1|;", text);
            // The matrix is written row by row, with rows separated by commas and cells by bars;
            // the name list ends with a bar.
            Assert.Contains("CORR_MATRIX=(1|0.3|0,0.3|1|0.5,0|0.5|1);", text);
        }

        /// <summary>
        /// What ProcessesSection.add_process / remove_process do to the matrix through
        /// CorrelationInfo (whose constructor needs WPF): one row and column per factor name.
        /// </summary>
        [Fact]
        public void Adding_and_removing_a_process_keeps_the_correlation_matrix_square()
        {
            var corr = new CorrelationData();
            // One process model serves all three names; the name identifies each row.
            var pm = new NullProcessModel();
            corr.addProcessModel(pm, "HW");
            corr.addProcessModel(pm, "EQ");
            corr.addProcessModel(pm, "FX");
            // A new row has 1 on the diagonal and 0 elsewhere, so FX's row is 0, 0, 1.
            Assert.Equal(new[] { 0.0, 0.0, 1.0 }, corr.Matrix_[2].Data_.Select(c => c.Value_));
            // HW with FX is set to 0.5 on both sides so it can be seen to survive the removal.
            corr.Matrix_[0].Data_[2].Value_ = 0.5;
            corr.Matrix_[2].Data_[0].Value_ = 0.5;

            // Removing EQ drops its row and column, leaving a 2 × 2 matrix with HW and FX still at
            // 0.5.
            corr.removeProcessModel(pm, "EQ");

            Assert.Equal(new[] { "HW", "FX" }, corr.CorrList_);
            Assert.All(corr.Matrix_, row => Assert.Equal(2, row.Data_.Count));
            Assert.Equal(new[] { 1.0, 0.5 }, corr.Matrix_[0].Data_.Select(c => c.Value_));
            Assert.Equal(new[] { 0.5, 1.0 }, corr.Matrix_[1].Data_.Select(c => c.Value_));

            // A name that matches no row removes nothing.
            corr.removeProcessModel(pm, "hw");
            Assert.Equal(new[] { "HW", "FX" }, corr.CorrList_);
            Assert.All(corr.Matrix_, row => Assert.Equal(2, row.Data_.Count));
        }

        [Fact]
        public void A_parameter_file_loaded_again_replaces_the_dates()
        {
            string path = System.IO.Path.Combine(ScenarioTestFiles.NewDir("cevconst"), "cev.json");
            System.IO.File.WriteAllText(path, "{\"name\":\"CEV1\",\"data\":{\"2024-03-29\":{\"x0\":1,\"drift\":0.02,\"dividend\":0,\"sigma\":0.2,\"leverage\":0.5}}}");
            var cev = new CEVConstModelParameter();
            cev.load_parameter_from_file(new System.IO.FileInfo(path));
            // The second load replaces the dates instead of adding to them, so the file's single
            // date gives one entry.
            cev.load_parameter_from_file(new System.IO.FileInfo(path));
            Assert.Single(cev.ParameterDataList_);
        }
    }
}
