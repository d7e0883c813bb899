using System;
using System.IO;
using System.Linq;
using DorteVia;
using Tests.Scenario;
using XenInstallerDLL;
using Xunit;

namespace Tests.Dorte
{
    /// <summary>
    /// DorteVia's jobs below its windows: list a repository's results, keep the chosen
    /// repository in the settings, delete a result. MainViewModel.Settings_ is static, so
    /// the tests share this one class and run one after another. The install resets
    /// ProgramPath's static paths, so the classes that install or set them share one collection.
    /// </summary>
    [Collection("ProgramPath")]
    public class RepositoryTests
    {
        /// <summary>
        /// A result as the engine leaves it: a 1 MiB data file and RESULTINFO.TXT, one row per
        /// process (4 scenarios, 3 steps), written at the given time. The code joins its folders
        /// with '\': on Windows that is one folder; here the folder that the walk lists (joined with
        /// '/') and the folder that the code reads, sizes and deletes (one name holding the '\') are
        /// two, and both are made.
        /// </summary>
        static string MakeResult(string set, string scen, string result, DateTime written, params string[] processes)
        {
            Directory.CreateDirectory(Path.Combine(MainViewModel.Settings_.ScenResultPath_, set, scen, result));
            string dir = ScenarioInfoResult.ResultPath(set, scen, result) + "\\";
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, "data.bin"), new byte[1024 * 1024]);
            string info = dir + "RESULTINFO.TXT";
            ScenarioTestFiles.WriteCrlf(info, new[] { "REF_DT|RESULT_ID|...|FILEPATH" }.Concat(processes.Select(p => string.Join("|",
                "20240329", result, result, scen, "BASE", "0", p, "GBM", "", "KRW", "KRW", "BINARY", "VALUE", "4", "3", "12",
                "20240329100000", "20240329100001", "0", "OK", "COMPLETE", "GBM", Path.Combine(dir, "data.bin")))).ToArray());
            File.SetLastWriteTime(info, written);
            return dir;
        }

        static MainViewModel NewRepository(string name)
        {
            MainViewModel.Settings_ = new MainViewModel.Settings() { RepositoryPath_ = Path.Combine(ScenarioTestFiles.NewDir("dorte"), name) };
            return new MainViewModel();
        }

        [Fact]
        public void Repository_of_two_sets_lists_its_three_results_with_summaries()
        {
            MainViewModel vm = NewRepository("repo");
            MakeResult("set1", "scenA", "r1", new DateTime(2024, 3, 29, 9, 30, 0), "EQ1", "IR1");
            MakeResult("set1", "scenA", "r2", new DateTime(2024, 3, 29, 14, 5, 0), "EQ1");
            MakeResult("set2", "scenB", "r1", new DateTime(2024, 3, 28, 11, 0, 0), "FX1");

            vm.load_localresult();

            Assert.Equal(new[] { "set1/scenA/r1", "set1/scenA/r2", "set2/scenB/r1" },
                vm.XenResultList_.Select(r => r.ScenarioSetName_ + "/" + r.ScenarioID_ + "/" + r.ResultID_).OrderBy(s => s));
            ScenarioInfoResult.ResultSummaryInfo r1 = vm.XenResultList_.Single(r => r.ScenarioSetName_ == "set1" && r.ResultID_ == "r1").ResultSummaryInfo_;
            Assert.Equal(2, r1.ProcessNum_);
            Assert.Equal(4, r1.ScenNum_);
            Assert.Equal(3, r1.TimeGrid_);
            Assert.Equal("20240329", r1.Date_);
            Assert.Equal("COMPLETE", r1.Status_);
            Assert.InRange(r1.UsingStorage_, 1.0, 1.01);
            Assert.Equal(2, r1.Owner_.ResultInfoFileList_.Count);
            // The grid sorts on this text: an afternoon run must come after the morning's.
            Assert.Equal("2024-03-29 14:05:00", vm.XenResultList_.Single(r => r.ResultID_ == "r2").ResultSummaryInfo_.UpdatedTime_);
            Assert.Equal(3, vm.ResultNum_);
        }

        [Fact]
        public void Chosen_repository_is_saved_and_read_back_at_the_next_start()
        {
            string installSettings = ProgramPath.SettingsPath_;
            ProgramPath.SettingsPath_ = Path.Combine(ScenarioTestFiles.NewDir("dorte"), "settings");
            try
            {
                MainViewModel vm = NewRepository("chosen");
                string chosen = MainViewModel.Settings_.RepositoryPath_;
                MakeResult("set1", "scenA", "r1", DateTime.Now, "EQ1");
                vm.save_settings();

                MainViewModel.Settings_ = new MainViewModel.Settings() { RepositoryPath_ = "elsewhere" };
                MainViewModel next = new MainViewModel();
                next.load_setting();
                next.load_localresult();

                Assert.Equal(chosen, MainViewModel.Settings_.RepositoryPath_);
                Assert.Equal("r1", next.XenResultList_.Single().ResultID_);
            }
            finally { ProgramPath.SettingsPath_ = installSettings; }
        }

        [Fact]
        public void Deleting_a_result_removes_its_folder_and_keeps_the_others()
        {
            MainViewModel vm = NewRepository("repo");
            string gone = MakeResult("set1", "scenA", "r1", DateTime.Now, "EQ1");
            string kept = MakeResult("set1", "scenA", "r2", DateTime.Now, "EQ1");
            vm.load_localresult();

            int i = vm.XenResultList_.IndexOf(vm.XenResultList_.Single(r => r.ResultID_ == "r1"));
            vm.XenResultList_[i].delete_result();
            vm.XenResultList_.RemoveAt(i);
            vm.re_calculation();

            Assert.False(Directory.Exists(gone));
            Assert.True(File.Exists(Path.Combine(kept, "data.bin")));
            Assert.Equal(1, vm.ResultNum_);
        }
    }
}
