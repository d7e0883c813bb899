/*
 * Checks position merging, trade history ordering, deposit booking and a book's cash lookup
 * against worked numbers. The merge tests build positions in memory, call cumulatePosition on the
 * held position with the trade, and read the merged values back from its DAO_. The last two tests
 * call ClearAll first and then go through the database, so they belong to the Database collection,
 * whose tests xUnit runs one at a time.
 */
using System;
using DatabaseLayer;
using InsuranceHedge;
using Xunit;
using static Tests.Hedge.HedgeSeed;

namespace Tests.Hedge
{
    /// <summary>Rules the 003 jobs rest on.</summary>
    [Collection("Database")]
    public class HedgeRuleTests
    {
        [Fact]
        public void Futures_position_merge_takes_the_quantity_weighted_index()
        {
            var held = new IndexFututuesPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 10, ACCOUNT_INDEX = 100 } };
            var trade = new IndexFututuesPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 10, ACCOUNT_INDEX = 110 } };
            // The weighted index is (10×100 + 10×110) / 20 = 105, and the precision argument of 9
            // compares the two values after rounding to nine decimal places.
            held.cumulatePosition(trade);
            Assert.Equal(20, held.DAO_.INSTRUMENT_QNT);
            Assert.Equal(105, held.DAO_.ACCOUNT_INDEX, 9);
        }

        [Fact]
        public void Option_swap_and_cash_position_merges_add_up_the_amounts()
        {
            // An option's unit cost is the summed amount over the summed quantity.
            var option = new IndexOptionPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 10, ACCOUNT_AMT = 200 } };
            option.cumulatePosition(new IndexOptionPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 10, ACCOUNT_AMT = 400 } });
            // The summed amount over the summed quantity is (200 + 400) / (10 + 10) = 30.
            Assert.Equal(30, option.DAO_.ACCOUNT_UNIT, 9);

            // So is held cash's, once a cash trade joins it.
            var cash = new CurrencyCashPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 100, ACCOUNT_AMT = 300 } };
            cash.cumulatePosition(new CurrencyCashPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 50, ACCOUNT_AMT = 300 } });
            // The result is (300 + 300) / (100 + 50) = 4, so the held unit of 3 and the trade's
            // unit of 6 are weighted by quantity rather than averaged to 4.5.
            Assert.Equal(4, cash.DAO_.ACCOUNT_UNIT, 9);

            // A second trade on a held swap adds to its notional and amounts.
            var swap = new SwapPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 1, NOTIONAL_AMT = 1000000, ACCOUNT_AMT = 5000 } };
            swap.cumulatePosition(new SwapPosition { DAO_ = new clsHITM_FP_POSITION_TB { INSTRUMENT_QNT = 1, NOTIONAL_AMT = 500000, ACCOUNT_AMT = 2000 } });
            Assert.Equal(1500000, swap.DAO_.NOTIONAL_AMT);
            Assert.Equal(7000, swap.DAO_.ACCOUNT_AMT);
        }

        [Fact]
        public void Trade_history_sorts_by_trade_date_then_sequence()
        {
            var history = new TradeInfoHistory();
            // The input is out of order, with the later date first and, within 20240312, sequence
            // 1 before sequence 0, so the sort must use both keys.
            foreach (var (date, seq) in new[] { ("20240313", 0), ("20240312", 1), ("20240312", 0) })
                history.add(TradeInfo.CreateTradeInfo(new clsLORVIVIO_TRADEINFO_TB { TRADE_DT = date, TRADE_SEQ = seq }));
            history.sorting();
            Assert.Equal(new[] { "20240312/0", "20240312/1", "20240313/0" },
                history.History_orderd_list_.ConvertAll(t => t.DAO_.TRADE_DT + "/" + t.DAO_.TRADE_SEQ));
        }

        [Fact]
        public void Each_booked_deposit_gets_its_own_instrument_id()
        {
            ClearAll();
            var first = Ftp_DepositLoan.CreateFixedDepositLoan(1000000, new DateTime(2025, 9, 9), "KRW", true, 0.02);
            first.bookingMaster(new DateTime(2025, 9, 9), "BOOK1");
            var second = Ftp_DepositLoan.CreateFixedDepositLoan(2000000, new DateTime(2025, 9, 9), "KRW", false, 0.03);
            second.bookingMaster(new DateTime(2025, 9, 9), "BOOK1");
            // Two rows means each bookingMaster call inserted its own master row rather than the
            // second overwriting the first.
            Assert.NotEqual(first.baseDAO_.INSTRUMENT_ID, second.baseDAO_.INSTRUMENT_ID);
            Assert.Equal(2, new clsMAST_FTP_DEPOSITELOAN_TB().Select().Rows.Count);
        }

        [Fact]
        public void Book_cash_id_throws_when_the_book_has_no_cash_master()
        {
            ClearAll();
            // Assert.Throws passes only when the thrown type is exactly System.Exception, so
            // throwing a subclass would fail this test.
            Assert.Throws<Exception>(() => new FinanceBook("NOCASH").getCashID("KRW"));
        }
    }
}
