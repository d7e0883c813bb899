using System.IO;
using System.Linq;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// A run's folder as the engine leaves it: RESULTINFO.TXT (a header, then one row of 23 fields
    /// per process and shock) and one binary file of SCENARIO_NUM x T_COUNT doubles per row.
    /// </summary>
    public class ResultReadingTests
    {
        static string Row(string shock, string process, string file)
        {
            return string.Join("|", new[] { "20240329", "R1", "R1", "SCEN1", shock, "0", process, "GBM", "", "KRW", "KRW",
                "BINARY", "VALUE", "4", "3", "12", "20240329100000", "20240329100001", "0", "OK", "COMPLETE", "GBM", file });
        }

        /// <summary>
        /// ScenarioInfoResult.load_from_resultinfofile reports failures to MainWindow's output pane,
        /// so it compiles only where WPF is; the rows it reads are ResultInfoFile, tested here on
        /// the lines of a made RESULTINFO.TXT.
        /// </summary>
        [Fact]
        public void Result_rows_and_their_binary_file_give_per_step_statistics()
        {
            string dir = ScenarioTestFiles.NewDir("results");
            string bin = Path.Combine(dir, "ADDUP_EQ1.bin");
            using (var bw = new BinaryWriter(File.Create(bin)))
                for (int s = 0; s < 4; s++)
                    for (int t = 0; t < 3; t++)
                        bw.Write((s + 1.0) * (t + 1.0));
            string info = Path.Combine(dir, "RESULTINFO.TXT");
            ScenarioTestFiles.WriteCrlf(info, string.Join("|", ResultColumns), Row("BASE", "EQ1", bin), Row("ADDUP", "EQ1", bin));

            var rows = File.ReadAllLines(info).Skip(1).Select(l => new ResultInfoFile(l)).ToList();
            ResultInfoFile file = rows[1];
            Assert.Equal("ADDUP", file.SHOCK_NAME_);
            Assert.Equal("EQ1", file.REF_INDEX_CD_);
            Assert.Equal(bin, file.FILEPATH_);

            file.read_file();
            file.analysis();
            Assert.Equal(4, file.RowCount);
            Assert.Equal(3, file.ColumnCount);
            Assert.Equal("12.000", file.GetCellText(3, 2));
            Assert.Equal(new[] { 2.5, 5.0, 7.5 }, file.Average_.Select(p => p.Y));
            Assert.Equal(new[] { 4.0, 8.0, 12.0 }, file.Max_.Select(p => p.Y));
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, file.Min_.Select(p => p.Y));
            Assert.True(file.Percentile25_[2].Y <= file.Average_[2].Y && file.Average_[2].Y <= file.Percentile75_[2].Y);
        }

        static readonly string[] ResultColumns = { "REF_DT", "RESULT_ID", "RESULT_NM", "SCENARIO_ID", "SHOCK_NAME", "SHOCK_SEQ",
            "REF_INDEX_CD", "MODEL_TYPE", "CALCULATION", "ORIGIN_CURRENCY", "TARGET_CURRENCY", "OUTPUT", "CALC_TYPE", "SCENARIO_NUM",
            "T_COUNT", "STEP_PER_YEAR", "GEN_START_TIME", "GEN_END_TIME", "GEN_TYPE", "STATUS_MESSAGE", "STATUS", "DESCRIPTION", "FILEPATH" };
    }
}
