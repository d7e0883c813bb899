using System.Collections.Generic;
using DatabaseLayer;
using InsuranceHedge;
using Xunit;

namespace Tests.Hedge
{
    /// <summary>J2: the ID helpers that 004 calls when it saves a scenario and records a run.</summary>
    [Collection("Database")]
    public class IdHelperTests
    {
        public IdHelperTests()
        {
            DataBaseConnection.Connect();
        }

        [Fact]
        public void New_result_id_moves_on_once_a_run_is_recorded()
        {
            clsSCENARIO_GEN_HISTORY_TXT_TB.TableClear();
            string first = IDGenerator.getNewScenarioResultID();
            Assert.Equal(12, first.Length);
            Assert.StartsWith("R000001", first);

            new clsSCENARIO_GEN_HISTORY_TXT_TB { RESULT_ID = first, SCENARIO_ID = "S000001AAAA9" }.Insert();
            string second = IDGenerator.getNewScenarioResultID();
            Assert.NotEqual(first, second);
            Assert.StartsWith("R000001", second);
            clsSCENARIO_GEN_HISTORY_TXT_TB.TableClear();
        }

        [Fact]
        public void New_scenario_id_skips_the_ids_already_taken()
        {
            clsSCENARIO_GEN_TXT_TB.TableClear();
            string free = IDGenerator.getNewScenarioID();
            string next = IDGenerator.getNewScenarioID(new List<string> { free });
            Assert.NotEqual(free, next);
            Assert.Equal(12, next.Length);
            Assert.EndsWith("9", next);
        }

        [Fact]
        public void Converting_tool_reads_tenors_and_dates()
        {
            Assert.Equal(10, ConvertingTool.TenorMuliplier("10Y"));
            Assert.Equal(0, ConvertingTool.TenorMuliplier(null));
            Assert.Equal(new System.DateTime(2025, 3, 31), ConvertingTool.ToDateTime("20250331"));
        }
    }
}
