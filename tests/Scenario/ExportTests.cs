/*
 * Checks the CSV, text and Python exporters on a result of six doubles shaped as two scenarios by
 * three steps. The non-public build_file is invoked directly through reflection, with the file
 * path and the result already read from its binary file.
 */
using System;
using System.IO;
using System.Reflection;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// The exporters' file writing (ResultExport.build_file). export() and export_as() around it
    /// name the file and then report through a MessageBox and MainWindow's output pane, which need
    /// WPF; the Xlsx exporter drives Excel over COM (Windows only).
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// build_file is not public, so it is reached through reflection; the instance itself is
        /// the exporter under test.
        /// </summary>
        static void Write(ResultExport exporter, string path, ResultInfoFile result)
        {
            typeof(ResultExport).GetMethod("build_file", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(exporter, new object[] { new FileInfo(path), result });
        }

        [Fact]
        public void Csv_text_and_python_exports_write_their_files()
        {
            string dir = ScenarioTestFiles.NewDir("export");
            string bin = Path.Combine(dir, "EQ1.bin");
            using (var bw = new BinaryWriter(File.Create(bin)))
                foreach (double v in new[] { 1.0, 2.0, 3.0, 4.0, 5.0, 6.0 })
                    bw.Write(v);
            // A result row: SCENARIO_NUM 2 and T_COUNT 3 shape the six doubles into two rows of
            // three, and the last field is the binary file's path.
            var result = new ResultInfoFile(string.Join("|", new[] { "20240329", "R1", "R1", "SCEN1", "BASE", "0", "EQ1", "GBM", "", "KRW", "KRW",
                "BINARY", "VALUE", "2", "3", "12", "20240329100000", "20240329100001", "0", "OK", "COMPLETE", "GBM", bin }));
            // read_file loads the binary values the exporters write out.
            result.read_file();

            Write(new ResultExportToExcelCsv(), Path.Combine(dir, "r.csv"), result);
            // Each value is followed by its separator, the trailing one included.
            Assert.Equal(new[] { "1,2,3,", "4,5,6," }, File.ReadAllLines(Path.Combine(dir, "r.csv")));

            // ResultExportToText is looked up by name and created with non-public constructors
            // allowed.
            var text = (ResultExport)Activator.CreateInstance(typeof(ResultExport).Assembly.GetType("ScenarioGenerator.ResultExportToText"), true);
            Write(text, Path.Combine(dir, "r.txt"), result);
            Assert.Equal(new[] { "1|2|3|", "4|5|6|" }, File.ReadAllLines(Path.Combine(dir, "r.txt")));

            Write(new ResultExportToPy(), Path.Combine(dir, "r.py"), result);
            // Only the second line, the import, is checked.
            Assert.Equal("import xenarixpy as xen", File.ReadAllLines(Path.Combine(dir, "r.py"))[1]);
        }
    }
}
