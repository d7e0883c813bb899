/*
 * Tests the IDGenerator helpers and ConvertingTool against the database. Each test first clears
 * the tables the generator reads, then checks that new result, scenario, trade, instrument and
 * calculation IDs differ from ones already recorded or already handed out.
 */
using System.Collections.Generic;
using DatabaseLayer;
using InsuranceHedge;
using Xunit;

namespace Tests.Hedge
{
    /// <summary>The ID helpers that 004 calls when it saves a scenario and records a run.</summary>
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
            // On an empty history the first result ID is 12 characters long and starts with
            // R000001.
            Assert.StartsWith("R000001", first);

            // Recording the ID as used makes the next call return a different ID with the same
            // prefix.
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
            // Passing the taken IDs makes the generator skip them.
            string next = IDGenerator.getNewScenarioID(new List<string> { free });
            Assert.NotEqual(free, next);
            Assert.Equal(12, next.Length);
            Assert.EndsWith("9", next);
        }

        [Fact]
        public void Ids_handed_out_before_booking_are_not_handed_out_again()
        {
            clsHITM_TRADEINFO_TB.TableClear();
            clsMAST_FP_INSTRUMENT_TB.TableClear();
            clsRESULTS_CALC_LIST_TB.TableClear();
            var day = new System.DateTime(2033, 5, 16);
            // two trades of a day's list, made before either is booked
            string trade1 = IDGenerator.getNewTradeID(TradeInfo.TradeType.KRX, Financial_instrument.InstrumentType.Futurs, day);
            int seq1 = IDGenerator.getTradeSeq(day);
            string trade2 = IDGenerator.getNewTradeID(TradeInfo.TradeType.KRX, Financial_instrument.InstrumentType.Futurs, day);
            Assert.NotEqual(trade1, trade2);
            // The sequence moves on by one after the second trade ID, even though nothing was
            // inserted.
            Assert.Equal(seq1 + 1, IDGenerator.getTradeSeq(day));
            Assert.NotEqual(IDGenerator.getNewInstrumentID(Financial_instrument.InstrumentType.Futurs, day, new Kospi200Index_futures()),
                            IDGenerator.getNewInstrumentID(Financial_instrument.InstrumentType.Futurs, day, new Kospi200Index_futures()));

            // barrier calculations: each its own ID, above those kept in RESULTS_CALC_LIST
            var upOut = clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FP_MASTER_3100_QL_UPOUTCALL;
            string calc1 = IDGenerator.getNewInstrumentID_Calc(upOut, day);
            Assert.NotEqual(calc1, IDGenerator.getNewInstrumentID_Calc(upOut, day));
            // The prefix is everything except the last three characters.
            string prefix = calc1.Substring(0, calc1.Length - 3);
            new clsRESULTS_CALC_LIST_TB { INSTRUMENT_ID = prefix + "0ZZ", REF_DT = "20330516", RESULT_NM = "NPV", RESULT_VALUE = 0, CALCULATE_TYP = 3000 }.Insert();
            // With prefix + "0ZZ" stored, the next calculation ID must be prefix + "100".
            Assert.Equal(prefix + "100", IDGenerator.getNewInstrumentID_Calc(upOut, day));
            clsRESULTS_CALC_LIST_TB.TableClear();
        }

        [Fact]
        public void Converting_tool_reads_tenors_and_dates()
        {
            Assert.Equal(10, ConvertingTool.TenorMuliplier("10Y"));
            // A null tenor gives 0 instead of throwing.
            Assert.Equal(0, ConvertingTool.TenorMuliplier(null));
            // Eight-digit yyyyMMdd text parses to that date.
            Assert.Equal(new System.DateTime(2025, 3, 31), ConvertingTool.ToDateTime("20250331"));
        }
    }
}
