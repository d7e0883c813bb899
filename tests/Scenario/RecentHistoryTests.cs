/*
 * Tests the recent scenario-set history kept in a database table. Sets are recorded with Recode
 * and read back newest first, with a reopened set listed once. The start dialog then leaves out
 * sets whose file no longer exists. The constructor connects and clears the table before each
 * test. The "Database" collection keeps these tests from running in parallel with others in it.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using DatabaseLayer;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    [Collection("Database")]
    public class RecentHistoryTests
    {
        public RecentHistoryTests()
        {
            DataBaseConnection.Connect();
            clsSCENARIO_FILE_HISTORY_TB.TableClear();
        }

        [Fact]
        public void Recent_sets_list_the_newest_first_and_a_reopened_set_once()
        {
            string dir = ScenarioTestFiles.NewDir("history");
            string a = Path.Combine(dir, "a.xens"), b = Path.Combine(dir, "b.xens"), gone = Path.Combine(dir, "gone.xens");
            File.WriteAllText(a, "");
            File.WriteAllText(b, "");

            // gone.xens is recorded but never created.
            ScenarioSetRecentHistory.Recode(new FileInfo(gone));
            ScenarioSetRecentHistory.Recode(new FileInfo(a));
            // Waiting over a second between records gives each a distinct time, so the
            // newest-first order is clear.
            Thread.Sleep(1100);
            ScenarioSetRecentHistory.Recode(new FileInfo(b));
            Thread.Sleep(1100);
            ScenarioSetRecentHistory.Recode(new FileInfo(a));

            var rows = new clsSCENARIO_FILE_HISTORY_TB().SelectRecent(20).Select()
                .Select(r => clsSCENARIO_FILE_HISTORY_TB.Create(r)).ToList();
            // a, reopened last, comes first, then b.
            Assert.Equal(new[] { a, b }, rows.Take(2).Select(r => r.FILE_FULLPATH));
            // The reopened set appears once, not twice.
            Assert.Single(rows, r => r.FILE_FULLPATH == a);
            // The .xens extension is recorded as XENS.
            Assert.Equal("XENS", rows[0].FILE_TYPE);

            // The start dialog offers only sets whose file still exists.
            var start = new StartPopUpViewModel();
            // gone.xens is in the table but not in the dialog's list.
            Assert.Equal(new[] { a, b }, start.RecentScenarioInfoList_.Select(r => r.FileInfo_.FullName));
        }
    }
}
