/*
 * Checks that instruments built from templates survive being saved to and loaded from the file
 * store, and that a fixing index JSON file is read into typed index objects. Each test instance
 * gets its own temporary folder, and the constructor points the static
 * SystemVariables.WorkingPath_ at it, so every save and load in a test lands there. Dispose sets
 * the path back to "." and deletes the folder. Instruments come from TemplateTests.Build with its
 * shared reference date, and a saved copy is compared with a reloaded one through the JSON each of
 * them builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InstrumentMx;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Instruments
{
    /// <summary>
    /// WorkingPath_ is static, and InstrumentCalculationSectionTests sets it too; xUnit runs the
    /// tests of one collection one after another, so neither class can change the other's folder in
    /// the middle of a test.
    /// </summary>
    [Collection("InstrumentMxWorkingPath")]
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// Unique for each test, since xUnit makes a new instance for every test; the GUID in "N"
        /// form is 32 hex digits without dashes.
        /// </summary>
        readonly string dir_;

        public StoreTests()
        {
            dir_ = Path.Combine(Path.GetTempPath(), "instmx_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir_);
            // The code appends backslash paths; the trailing separator keeps what it writes inside dir_.
            SystemVariables.WorkingPath_ = dir_ + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            SystemVariables.WorkingPath_ = ".";
            // The recursive delete removes whatever the saves and the index file test wrote below
            // the folder.
            Directory.Delete(dir_, true);
        }

        /// <summary>
        /// Maps each instrument type to a template that its builder lists; any type other than the
        /// three named ones falls through to the equity index option template.
        /// </summary>
        static Instrument Build(InstrumentTypeEum type, DateTime referenceDate)
        {
            switch (type)
            {
                case InstrumentTypeEum.FixedBond: return TemplateTests.Build<FixedBond>("KRW3Y", referenceDate);
                case InstrumentTypeEum.VanillaFloatingBond: return TemplateTests.Build<VanillaFloatingBond>("KRW3Y", referenceDate);
                case InstrumentTypeEum.VanillaSwap: return TemplateTests.Build<VanillaSwap>("KRWIRS2Y", referenceDate);
                default: return TemplateTests.Build<VanillaEqIndexOption>("KS200_Call3M", referenceDate);
            }
        }

        [Theory]
        [InlineData(InstrumentTypeEum.FixedBond)]
        [InlineData(InstrumentTypeEum.VanillaFloatingBond)]
        [InlineData(InstrumentTypeEum.VanillaSwap)]
        [InlineData(InstrumentTypeEum.VanillaEqIndexOption)]
        public void Saved_instrument_is_listed_and_loads_into_an_open_editor(InstrumentTypeEum type)
        {
            var saved = Build(type, TemplateTests.Ref);
            // save writes under the working path set in the constructor; the load string the
            // loader gives for that name must not contain "Command".
            saved.save();
            Assert.DoesNotContain("Command", SystemSettings.Loader_.InstrumentLoadStr(type, saved.Name_));

            // The code joins the file name with a backslash: on Windows that is the type folder the
            // listing reads; on Linux it names a file beside it, so the test puts it where Windows would.
            string folder = FileInstrumentLoader.GetPath(type).FullName;
            // On Linux the first path is the file that save wrote beside the type folder, named
            // with a literal backslash, and the second path puts a copy inside the folder.
            File.Copy(folder + "\\" + saved.Name_ + ".mast", Path.Combine(folder, saved.Name_ + ".mast"));

            var listed = new List<Instrument>();
            // Assert.Single fails unless the fresh type folder yields exactly one instrument.
            SystemSettings.Loader_.load_type(listed, type);
            var one = Assert.Single(listed);
            Assert.IsType(saved.GetType(), one);
            // Comparing the built JSON checks every field the instrument writes; the loaded JSON
            // serves as the failure message.
            Assert.True(JToken.DeepEquals(saved.build_json(), one.build_json()), one.build_json().ToString());

            // An editor already holding another build of the same type: loading replaces its content.
            var editor = Build(type, new DateTime(2021, 6, 1));
            // The editor was built with 2021-06-01 as its reference date, so JSON that matches the
            // saved copy shows that load overwrote its dates and cash flows.
            editor.load(saved.Name_);
            Assert.True(JToken.DeepEquals(saved.build_json(), editor.build_json()), editor.build_json().ToString());
        }

        [Fact]
        public void Fixing_index_file_is_read_into_the_index_types_and_copied_into_a_leg()
        {
            string path = SystemVariables.FixingIndexJsonFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Two entries: CD91 with all the interest-rate fields, and KOSPI200 with only a name.
            File.WriteAllText(path, "{\"CD91\":{\"name\":\"CD91\",\"family_name\":\"CD\",\"tenor\":\"3M\",\"settlementDays\":1," +
                "\"currency\":\"KRW\",\"convension\":\"ModifiedFollowing\",\"daycounter\":\"Act365F\"}," +
                "\"KOSPI200\":{\"name\":\"KOSPI200\"}}");

            var mgr = new FixingIndexManager();
            mgr.load_fixingindexes();
            // Entries are expected back in file order, the one with rate fields as IrFixingIndex
            // and the name-only one as EquityFixingIndex.
            Assert.Equal(2, mgr.FixingIndexList_.Count);
            var cd = Assert.IsType<IrFixingIndex>(mgr.FixingIndexList_[0]);
            Assert.Equal("CD91", cd.Name_);
            Assert.Equal(1, cd.SettlementDays_);
            Assert.Equal("KOSPI200", Assert.IsType<EquityFixingIndex>(mgr.FixingIndexList_[1]).Name_);

            // What FixingIndexLoadCommand does with the chosen index.
            var leg = new VanillaFloatingLeg();
            leg.IrFixingIndex_.Copy(cd);
            // JObject.FromObject serializes every public property, so Copy has to carry all of
            // them, not just the name.
            Assert.True(JToken.DeepEquals(JObject.FromObject(cd), JObject.FromObject(leg.IrFixingIndex_)));
        }
    }
}
