/*
 * Runs InsuranceHedge's jobs on the database and checks what they write. Each fact seeds rows
 * through the statically imported HedgeSeed helpers, drives a view model, manager, book or
 * instrument, then reads back position, greek, cash and batch rows and compares them with
 * hand-worked figures or closed forms. Greek and PositionRow fetch one result row per instrument
 * and date. Desk builds a trading desk for doTrade and booking, and SwapMarket seeds the market
 * shared by the swap facts. ExpectedSwapNPV values a booked swap from its stored coupon rows,
 * independently of the pricer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DatabaseLayer;
using InsuranceHedge;
using Xunit;
using static Tests.Hedge.HedgeSeed;

namespace Tests.Hedge
{
    /// <summary>The jobs of 003 (InsuranceHedge) through its own code on the real database.</summary>
    [Collection("Database")]
    public class HedgeJobTests
    {
        /// <summary>
        /// Calc is the valuation day. Prev, one day earlier, holds the rows Calc's jobs start from:
        /// carried positions, earlier fixings and market data.
        /// </summary>
        static readonly DateTime Calc = new DateTime(2025, 9, 9);
        static readonly DateTime Prev = new DateTime(2025, 9, 8);

        /// <summary>
        /// xUnit builds a new instance for every fact, so ClearAll runs before each one. The
        /// Database collection keeps these facts from running alongside other classes in that
        /// collection.
        /// </summary>
        public HedgeJobTests()
        {
            ClearAll();
        }

        /// <summary>
        /// Looks up the greek row keyed by calculation date, instrument and SEQ 1, and returns the
        /// object whose fields the callers then read.
        /// </summary>
        static clsHITM_FP_GREEKRESULT_TB Greek(string id, DateTime date)
        {
            var g = new clsHITM_FP_GREEKRESULT_TB { CALC_DT = D(date), INSTRUMENT_ID = id, SEQ = 1 };
            // A missing or duplicated row fails here, at the lookup, rather than later as a wrong
            // number.
            Assert.Equal(1, g.SelectOwn());
            return g;
        }

        /// <summary>
        /// The same single-row lookup for a position, keyed by position date and instrument.
        /// </summary>
        static clsHITM_FP_POSITION_TB PositionRow(string id, DateTime date)
        {
            var p = new clsHITM_FP_POSITION_TB { POSITION_DT = D(date), INSTRUMENT_ID = id };
            Assert.Equal(1, p.SelectOwn());
            return p;
        }

        [Fact]
        public void Picker_lists_the_newest_names_and_loads_their_data()
        {
            // KOSPI200 on both days gives a two-point series, 300 then 310. CD91 exists only on
            // Calc and is the second index name on the newest date.
            Market(Prev, "KOSPI200", 300);
            Market(Calc, "KOSPI200", 310);
            Market(Calc, "CD91", 0.031);
            FlatCurve(Prev, "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.MarketDataAsset, 0.03);
            // only forward rates on the newest date: no date row without rates
            FlatCurve(Calc, "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.FORWARD_RATE, 0.031);

            var vm = new MarketDataViewModel();
            // The newest date across the seeded data is Calc, even though the curve's Calc rows
            // are forward rates only.
            Assert.Equal(Calc, vm.lastDate());
            Assert.Equal(2, vm.index_list_load());
            Assert.Equal(1, vm.curve_list_load());

            var kospi = vm.IndexList_.Single(x => x.Name_ == "KOSPI200");
            kospi.load_db();
            Assert.Equal(new[] { 300.0, 310.0 }, kospi.DataList_.Select(x => x.Value_));
            var curve = vm.YieldCurveList_[0];
            // Loading twice and still finding 7 tenors and one data row shows that a second
            // load_db does not append duplicates.
            curve.load_db();
            curve.load_db();
            Assert.Equal(7, curve.Tenors_.Count);
            Assert.Equal("3M", curve.Tenors_[0]);
            Assert.Equal(7, curve.DataList_.Single().Values_.Count);
        }

        [Fact]
        public void LastDate_skips_an_empty_table()
        {
            var vm = new MarketDataViewModel();
            // With nothing seeded, lastDate gives null instead of throwing. After one curve row it
            // gives that row's date.
            Assert.Null(vm.lastDate());
            FlatCurve(Prev, "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.MarketDataAsset, 0.03);
            Assert.Equal(Prev, vm.lastDate());
        }

        /// <summary>
        /// A desk for one book and trading day, with fresh managers. Callers run doTrade and then
        /// booking on it.
        /// </summary>
        static HedgeTradingViewModel Desk(string book, DateTime day)
        {
            var htvm = new HedgeTradingViewModel();
            htvm.TradingDate_ = day;
            htvm.FinancialMasterManager_ = new FinancialMasterManager();
            htvm.ProfitLossCalculator_ = new ProfitLossCalculator();
            htvm.FinanceBook_ = new FinanceBook(book);
            return htvm;
        }

        [Fact]
        public void Batch_day_writes_positions_greeks_and_pl()
        {
            SwapMarket();
            // The futures master and its Prev position: 2 contracts at 300. The last figure,
            // 1,000,000, is the base that today's daily P/L is measured from.
            Master("KR41FUT00789", 410, "BOOK1", Prev, "20251211");
            new clsMAST_INDEXFUTURES_TB { INSTRUMENT_ID = "KR41FUT00789", QUANTITY = 2, INDEX_MULTIPLIER = 250000, UNDERLYING_INDEX_CD = "KOSPI200", CURR = "KRW", MATURITY_DT = "20251211" }.Insert();
            Position("KR41FUT00789", 410, "BOOK1", Prev, 2, 300, 1000000);
            // An option held since Prev with zero price and amount, so its Calc valuation depends
            // only on the batch's own pricing.
            Master("KR42OPT00789", 420, "BOOK1", Prev, "20251211");
            new clsMAST_INDEXOPTION_TB { INSTRUMENT_ID = "KR42OPT00789", QUANTITY = 3, INDEX_MULTIPLIER = 250000, UNDERLYING_INDEX_CD = "KOSPI200", CURR = "KRW", MATURITY_DT = "20251211", OPTION_TYP = 420, STRIKE = 320 }.Insert();
            Position("KR42OPT00789", 420, "BOOK1", Prev, 3, 0, 0);
            Market(Calc, "KOSPI200", 310);
            FlatCurve(Calc, "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.FORWARD_RATE, 0.03);
            // a vanilla swap held since Prev (its first coupon fixed then)
            Market(Prev, "CD91", 0.031);
            // Called with false, which the later fact notes means receiving fixed: 10,000,000,000
            // notional at 3.2%.
            var swap = Vanilla_SwapTradeInfo.makeVanilla_Swap_tradeInfo(Prev, "IRS3Y", 10000000000L, false, 0.032).Financial_instrument_;
            new FinancialMasterManager().addFinancialMaster(swap, Prev, "BOOK1");
            Position(swap.baseDAO_.INSTRUMENT_ID, 2801, "BOOK1", Prev, 10000000000, 0.032, 0);
            // KRW cash held since Prev; USD cash arrives today, before its cash master exists
            string krw = CurrencyCash.CurrencyCashBooking("KRW", "BOOK1", Prev).baseDAO_.INSTRUMENT_ID;
            // The book's KRW cash-in row on Prev equals the 1e9 position quantity, so any change
            // after the batch comes from today's flows.
            new clsHITM_CASH_INSTOCK_TB { BOOK_CD = "BOOK1", CURR = "KRW", CASHFLOW_DT = D(Prev), CASHFLOW = 1e9 }.Insert();
            Position(krw, 7000, "BOOK1", Prev, 1e9, 1, 1e9);
            // USD cash arrives on Calc with a USD rate of 1332. No USD cash master exists yet, so
            // the batch must book one.
            new clsHITM_CASH_INSTOCK_TB { BOOK_CD = "BOOK1", CURR = "USD", CASHFLOW_DT = D(Calc), CASHFLOW = 1e6 }.Insert();
            Market(Calc, "USD", 1332);
            // BOOK2 has no cash master at all. The later check confirms the batch gives it a KRW
            // master.
            Book("BOOK2", "ROOTBOOK");
            // today's futures trade: 2 contracts at 300, fee 0.003% of 2 * 300 * 250000 = 4500
            new clsTRADABLE_KRX_INDEXFUTURES_TB { INST_KRX_CD = "KR4101000001", INDEX_MULTIPLIER = 250000, UNDERLYING_CD = "KOSPI200", EFFECTIVE_DT = D(Prev), MATURITY_DT = "20251211" }.Insert();
            var desk = Desk("BOOK1", Calc);
            var trade = Kospi200FuturesTradeInfo.makeKospi200f_tradeInfo(Calc, "KR4101000001", 2, 300);
            desk.doTrade(trade);
            desk.booking();

            // One call runs every batch job for Calc. The assertions below read only what those
            // jobs left in the tables.
            new SystemBatchManager().batch_all_externalPosition(Calc);

            // futures: 2 contracts * (310 - 300) * 250000 marked against the booked index
            Assert.Equal(5000000, Greek("KR41FUT00789", Calc).CALC_PRICE);
            var fut = PositionRow("KR41FUT00789", Calc);
            Assert.Equal(5000000, fut.EVAL_AMT);
            // 5,000,000 less the 1,000,000 given as the last figure of the Prev position is
            // 4,000,000.
            Assert.Equal(4000000, fut.DAILY_EVAL_PL);
            var opt = PositionRow("KR42OPT00789", Calc);
            Assert.True(opt.EVAL_AMT > 0);
            // The option's position amount is its greek price rounded to a whole amount.
            Assert.Equal(Math.Round(Greek("KR42OPT00789", Calc).CALC_PRICE), opt.EVAL_AMT);
            // the day's trade: its P/L is the mark less the fee
            var traded = PositionRow(trade.DAO_.INSTRUMENT_ID, Calc);
            Assert.Equal(5000000, traded.EVAL_ACCOUNT_PL);
            Assert.Equal(5000000 - 4500, traded.TOTAL_ACCOUNT_PL);
            // the held swap rolled into the day and priced
            Assert.True(PositionRow(swap.baseDAO_.INSTRUMENT_ID, Calc).EVAL_AMT != 0);
            // KRW cash: what the book holds, less the fee paid today; a book without cash gets its master
            Assert.Single(new clsMAST_FP_INSTRUMENT_TB().SelectHasCurrency("KRW", "BOOK2").Rows);
            // The 4,500 is the fee on today's futures trade, taken from the KRW cash held since
            // Prev.
            Assert.Equal(1e9 - 4500, PositionRow(krw, Calc).INSTRUMENT_QNT);
            // the USD cash master booked today holds the USD cash only
            string usd = (string)new clsMAST_FP_INSTRUMENT_TB().SelectHasCurrency("USD", "BOOK1").Rows[0][0];
            var usdPos = PositionRow(usd, Calc);
            Assert.Equal("USD", usdPos.EVAL_CURR);
            Assert.Equal(1e6, usdPos.INSTRUMENT_QNT);
            // Only jobs whose status is END on Calc are counted.
            var jobs = new clsHDAT_BATCHJOB_RESULT_TB { CALC_DT = D(Calc), STATUS = (int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.END }.Select();
            // Exactly the five job ids 100 to 500. Sorting makes the check independent of the
            // order the jobs ran in.
            Assert.Equal(new[] { 100, 200, 300, 400, 500 }, jobs.Rows.Cast<DataRow>().Select(r => clsHDAT_BATCHJOB_RESULT_TB.Create(r).BATCH_JOB_ID).OrderBy(x => x));
        }

        [Fact]
        public void Booked_option_trade_becomes_position_and_fee_cash_row()
        {
            Book("BOOK1", "ANCESTOR");
            CurrencyCash.CurrencyCashBooking("KRW", "BOOK1", Prev);
            // A call (OPTION_TYP 420) at strike 320 with multiplier 250,000, the code the trade
            // below refers to.
            new clsTRADABLE_KRX_INDEXOPTION_TB { INST_KRX_CD = "KR4201000001", INST_NM = "C 202512 320.0", UNDERLYING_CD = "KOSPI200", OPTION_TYP = 420, STRIKE = 320, INDEX_MULTIPLIER = 250000, MATURITY_DT = "20251211" }.Insert();

            var htvm = Desk("BOOK1", Calc);
            // Two contracts at a premium of 5.0.
            var trade = Kospi200OptionTradeInfo.makeKospi200f_tradeInfo(Calc, "KR4201000001", 2, 5.0);
            htvm.doTrade(trade);
            htvm.booking();

            string id = trade.DAO_.INSTRUMENT_ID;
            var master = new clsMAST_FP_INSTRUMENT_TB { INSTRUMENT_ID = id };
            Assert.Equal(1, master.SelectOwn());
            Assert.Equal("BOOK1", master.BOOK_CD);
            Assert.Equal(420, master.FP_MASTER_TYP);
            var pos = PositionRow(id, Calc);
            Assert.Equal(2, pos.INSTRUMENT_QNT);
            Assert.Equal("BOOK1", pos.BOOK_CD);
            // the premium paid: 2 * 5.0 * 250000
            Assert.Equal(2500000, pos.ACCOUNT_AMT);
            // fee: 0.15% of the strike notional 2 * 320 * 250000, paid out of the book's KRW cash
            var cash = new clsHITM_CASH_INSTOCK_TB { BOOK_CD = "BOOK1", INSTRUMENT_ID = id };
            Assert.Equal(1, cash.SelectOwn());
            // 2 × 320 × 250,000 = 160,000,000, and 0.15% of that is 240,000. The row stores it as
            // negative, since the cash leaves the book.
            Assert.Equal(-240000, cash.CASHFLOW);
            // The fee row points at the book's KRW cash master made by CurrencyCashBooking above.
            Assert.Equal(htvm.FinanceBook_.getCashID("KRW"), cash.CASH_MAST_ID);
            // At this point the day holds exactly one trade row, the option.
            Assert.Equal(1, new clsHITM_TRADEINFO_TB { TRADE_DT = D(Calc), BOOK_CD = "BOOK1" }.Select().Rows.Count);

            // A deposit in dollars moves dollar cash.
            var deposit = Ftp_DepositLoanTradeInfo.makeFtp_DepositLoan_tradeInfo(Calc, "USD", 1000000, true, 0.02);
            htvm.doTrade(deposit);
            // No booking() call comes before this lookup, so the deposit's cash row exists after
            // doTrade alone.
            var usd = new clsHITM_CASH_INSTOCK_TB { BOOK_CD = "BOOK1", INSTRUMENT_ID = deposit.DAO_.INSTRUMENT_ID };
            Assert.Equal(1, usd.SelectOwn());
            Assert.Equal("USD", usd.CURR);
        }

        [Fact]
        public void Futures_trade_on_an_unknown_code_is_refused()
        {
            // Assert.Throws matches the exact type Exception, not a subclass, and the message must
            // start with the given text.
            var e = Assert.Throws<Exception>(() => Kospi200FuturesTradeInfo.makeKospi200f_tradeInfo(Calc, "KR4101XXXXXX", 1, 300));
            Assert.StartsWith("availableTradeCD does not exist", e.Message);
        }

        [Fact]
        public void Mock_year_books_a_swap_each_friday_and_carries_the_positions()
        {
            Book("testHedgeBook", "ROOTBOOK");
            CurrencyCash.CurrencyCashBooking("KRW", "testHedgeBook", new DateTime(2014, 1, 2));
            // The IRS product that the mock year's trades are made from: 3Y maturity, 3M legs,
            // floating on CD91.
            new clsTRADABLE_OTC_VANILLA_IRS_TB { INST_CD = "IRS", MATURITY_TENOR = "3Y", LEG_TENOR = "3M", FLOATING_INDEX_CD = "CD91" }.Insert();
            DataBaseConnection.SqlConnection_.Close();   // doTest2 opens it

            // Runs the whole mock year through HedgeTest's own code on the seeded book.
            new HedgeTest().doTest2();

            // trades on the Fridays of 2014, and the last day (Tuesday 2015-01-06) still holds them
            Assert.True(new clsHITM_TRADEINFO_TB().Select().Rows.Count > 40);
            Assert.NotEmpty(new clsHITM_FP_POSITION_TB { POSITION_DT = "20150106" }.Select().Rows);
        }

        /// <summary>Discounted coupons paid after the date of a booked swap on flat annual zero rate z, past fixings f0, signed by PAY_RECEIVE;
        /// a floating coupon pays gearing times its fixing or forward plus spread.</summary>
        static double ExpectedSwapNPV(string instID, DateTime on, double z, double f0, double gearing = 1, double spread = 0)
        {
            // Sums sign × notional × rate × year fraction × discount factor over every fixed and
            // floating coupon row of the leg. For example, a 3.2% coupon on 10,000,000,000 over 91
            // days (yf 0.2493) is about 79,780,000. Paid 91 days after `on`, its factor is
            // 1.03^-0.2493 ≈ 0.99266, giving about 79,190,000.
            double npv = 0;
            Func<string, DateTime> d8 = ConvertingTool.ToDateTime;
            foreach (DataRow r in new clsMAST_CF_FIXED_TB { LEG_ID = instID }.Select().Rows)
            {
                var c = clsMAST_CF_FIXED_TB.Create(r);
                double yf = (d8(c.CALC_END_DT) - d8(c.CALC_START_DT)).TotalDays / 365.0;
                // A coupon paid on `on` itself is skipped, like one paid earlier. Only later
                // payments count.
                if (d8(c.CASHFLOW_DT) <= on) continue;
                double df = Math.Pow(1 + z, -(d8(c.CASHFLOW_DT) - on).TotalDays / 365.0);
                npv += c.PAY_RECEIVE * c.NOTIONAL * c.FIXED_RATE * yf * df;
            }
            foreach (DataRow r in new clsMAST_CF_VANILLA_FLOATING_TB { LEG_ID = instID }.Select().Rows)
            {
                var c = clsMAST_CF_VANILLA_FLOATING_TB.Create(r);
                double yf = (d8(c.CALC_END_DT) - d8(c.CALC_START_DT)).TotalDays / 365.0;
                if (d8(c.CASHFLOW_DT) <= on) continue;
                double df = Math.Pow(1 + z, -(d8(c.CASHFLOW_DT) - on).TotalDays / 365.0);
                // A coupon already fixed on or before `on` uses f0, and later ones use z as the
                // forward. With gearing 2 and spread 0.001, those rates are 0.063 and 0.061.
                double rate = gearing * (d8(c.FIXING_DT) <= on ? f0 : z) + spread;
                npv += c.PAY_RECEIVE * c.NOTIONAL * rate * yf * df;
            }
            return npv;
        }

        /// <summary>
        /// Seeds what the swap facts share: BOOK1, the CD91 fixing on Calc, a flat 3% KRWIRS curve,
        /// MYSETTING rows and the IRS3Y product.
        /// </summary>
        static void SwapMarket()
        {
            Book("BOOK1", "ANCESTOR");
            Market(Calc, "CD91", 0.031);
            FlatCurve(Calc, "KRWIRS", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC, 0.03);
            // MYSETTING maps both the KRW currency and the CD91 index to KRWIRS, so
            // ExpectedSwapNPV can use one flat rate for both discounting and forwards.
            new clsSET_EVALUATIONCURVE_TB { SETTING_ID = "MYSETTING", INDEX_CD = "KRW", CURVE_ID = "KRWIRS" }.Insert();
            new clsSET_EVALUATIONCURVE_TB { SETTING_ID = "MYSETTING", INDEX_CD = "CD91", CURVE_ID = "KRWIRS" }.Insert();
            new clsSET_SCENARIO_TB { SCENARIO_CD = "BASE", FP_MASTER_TYP = 9999, CURVE_CD = "KRWIRS", PARALLEL_SHIFT_UNIT = 0.01 }.Insert();
            new clsTRADABLE_OTC_VANILLA_IRS_TB { INST_CD = "IRS3Y", MATURITY_TENOR = "3Y", LEG_TENOR = "3M", FLOATING_INDEX_CD = "CD91" }.Insert();
        }

        [Fact]
        public void Index_put_and_vanilla_swap_match_closed_forms()
        {
            SwapMarket();
            Market(Calc, "KOSPI200", 310);
            FlatCurve(Calc, "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.FORWARD_RATE, 0.03);
            // A put (OPTION_TYP 430) at strike 320 maturing 2025-12-11.
            new clsTRADABLE_KRX_INDEXOPTION_TB { INST_KRX_CD = "KR4301000001", INST_NM = "P 202512 320.0", UNDERLYING_CD = "KOSPI200", OPTION_TYP = 430, STRIKE = 320, INDEX_MULTIPLIER = 250000, MATURITY_DT = "20251211" }.Insert();
            var manager = new FinancialMasterManager();

            var put = Kospi200Index_option.CreateKOSPI200_Option(Calc, "KR4301000001", 3, 5.0);
            manager.addFinancialMaster(put, Calc, "BOOK1");
            // Priced with a null parameter, so calculate has to gather its own market data for
            // Calc.
            put.calculate(Calc, null);
            // Calc to 2025-12-11 is 93 days, so t = 93 / 365 ≈ 0.2548.
            double t = (new DateTime(2025, 12, 11) - Calc).TotalDays / 365.0;
            // The rate ln 1.03 ≈ 0.02956 is the continuous rate that compounds to 3% a year. The
            // other arguments are spot 310, strike 320, dividend 1% and volatility 30%, times 3
            // contracts and the 250,000 multiplier.
            double expectedPut = 3 * 250000 * BlackScholes(false, 310, 320, t, Math.Log(1.03), 0.01, 0.30);
            // The tolerance is relative: one part in ten thousand of the expected price.
            Assert.Equal(expectedPut, Greek(put.baseDAO_.INSTRUMENT_ID, Calc).CALC_PRICE, expectedPut * 1e-4);
            Assert.Equal(430, Greek(put.baseDAO_.INSTRUMENT_ID, Calc).INSTRUMENT_TYP);

            // receiving fixed, on a product of 6M coupons
            new clsTRADABLE_OTC_VANILLA_IRS_TB { INST_CD = "IRS3Y6M", MATURITY_TENOR = "3Y", LEG_TENOR = "6M", FLOATING_INDEX_CD = "CD91" }.Insert();
            // Receiving 3.2% fixed on 10,000,000,000, with 6M coupons.
            var swap = (Vanilla_Swap)Vanilla_SwapTradeInfo.makeVanilla_Swap_tradeInfo(Calc, "IRS3Y6M", 10000000000L, false, 0.032).Financial_instrument_;
            manager.addFinancialMaster(swap, Calc, "BOOK1");
            var parameter = new FP_Parameter { CalcDate_ = Calc };
            parameter.defaultLoad();
            QLNet.Settings.setEvaluationDate(new DateTime(2029, 9, 10));   // left by pricing a day after its maturity
            swap.calculate(Calc, parameter);
            // 0.031 is the CD91 fixing seeded on Calc, used for any coupon already fixed.
            double expectedSwap = ExpectedSwapNPV(swap.baseDAO_.INSTRUMENT_ID, Calc, 0.03, 0.031);
            // Receiving 3.2% against a flat 3% curve and a 3.1% first fixing should be worth more
            // than zero.
            Assert.True(expectedSwap > 0);
            // The swap's result row is found by its underlying CD91 rather than by SEQ.
            var row = new clsHITM_FP_GREEKRESULT_TB { CALC_DT = D(Calc), INSTRUMENT_ID = swap.baseDAO_.INSTRUMENT_ID, UNDERLYING_ID = "CD91" };
            Assert.Equal(1, row.SelectOwn());
            Assert.Equal(expectedSwap, row.CALC_PRICE, 1.0);
            // Three years of 6M coupons make 6 fixed rows.
            Assert.Equal(6, new clsMAST_CF_FIXED_TB { LEG_ID = swap.baseDAO_.INSTRUMENT_ID }.Select().Rows.Count);
            Assert.Equal("6M", swap.SwapDAO_.COUPON_TENOR);
            // the stored cash flows carry the calculation type of the swap's results
            Assert.Equal(12, new clsHITM_FP_CASHFLOWRESULT_TB { INSTRUMENT_ID = swap.baseDAO_.INSTRUMENT_ID, CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FIXED_ACCRUAL }.Select().Rows.Count);
            // a floating coupon with a gearing and a spread pays gearing * rate + spread
            foreach (FP_FloatingRateCoupon c in swap.FloatingLegInfo_.FP_CashFlowList_) { c.DAO_.GREARING = 2; c.DAO_.SPREAD = 0.001; }
            // Only the in-memory DAO_ objects are changed, so the expected value gets gearing 2
            // and spread 0.001 as arguments. calculateImpl's return value is compared directly.
            Assert.Equal(ExpectedSwapNPV(swap.baseDAO_.INSTRUMENT_ID, Calc, 0.03, 0.031, 2, 0.001), swap.calculateImpl(Calc, parameter), 1.0);
        }

        [Fact]
        public void Vanilla_irs_priced_by_the_replacement_calculator()
        {
            SwapMarket();
            // paying fixed
            var irs = (VanillaIRS_instrument)VanillaIRSTradeInfo.makeVanillaIRS_tradeInfo(Calc, "IRS3Y", true, 1, 0.032, 0).Financial_instrument_;
            new FinancialMasterManager().addFinancialMaster(irs, Calc, "BOOK1");
            string id = irs.baseDAO_.INSTRUMENT_ID;

            irs.calculate(Calc, null);
            // Reads the stored result back into VanillaIRS_instrument_result_, which the
            // assertions below inspect.
            irs.result_load_db(Calc, id, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.CALC_NORMAL);

            double expected = ExpectedSwapNPV(id, Calc, 0.03, 0.031);
            // Paying 3.2% against a 3% curve is worth less than zero.
            Assert.True(expected < 0);
            Assert.Equal(expected, irs.VanillaIRS_instrument_result_.NPV_, 1.0);
            // paying fixed gains when every curve moves up 1bp
            Assert.True(irs.VanillaIRS_instrument_result_.Delta_ > 0);
            // the fixed coupons are the pay leg, each with its stored result
            Assert.Same(irs.FixedLegInfo_.FP_CashFlowList_, irs.FP_PayCashFlowList_);
            var first = irs.FP_PayCashFlowList_[0];
            // The first coupon is 10,000,000,000 × 0.032 × its year fraction, to within 0.001.
            Assert.Equal(10000000000.0 * 0.032 * first.YearFrac_, first.CashFlowAmount_, 1e-3);

            // priced again the day after the first payment: the remaining coupons only
            var second = clsMAST_CF_VANILLA_FLOATING_TB.Create(new clsMAST_CF_VANILLA_FLOATING_TB { LEG_ID = id, SEQ = 2 }.Select().Rows[0]);
            // Fixings are seeded on both days and a curve on `later`, so the second pricing finds
            // market data for its own date.
            DateTime fixing = ConvertingTool.ToDateTime(second.FIXING_DT), later = fixing.AddDays(1);
            Market(fixing, "CD91", 0.031);
            Market(later, "CD91", 0.031);
            FlatCurve(later, "KRWIRS", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC, 0.03);
            irs.calculate(later, null);
            irs.result_load_db(later, id, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.CALC_NORMAL);
            // With `on` set to `later`, ExpectedSwapNPV drops the coupon already paid, and the
            // stored NPV must match that remainder.
            Assert.Equal(ExpectedSwapNPV(id, later, 0.03, 0.031), irs.VanillaIRS_instrument_result_.NPV_, 1.0);
        }

        [Fact]
        public void Book_tree_create_child_and_move_an_instrument()
        {
            var roots = new System.Collections.ObjectModel.ObservableCollection<IBook>();
            IBook.GetAllBooks(roots);
            // After ClearAll the root books are ROOTBOOK and CALCBOOK, in that order.
            Assert.Equal(new[] { "ROOTBOOK", "CALCBOOK" }, roots.Select(b => b.BookCode_));

            IBook root = IBook.CreateBook("ROOTBOOK");
            root.addChildBook("CHILD1", Prev, new DateTime(2099, 12, 31));
            root.addChildBook("CHILD2", Prev, new DateTime(2099, 12, 31));
            Master("KR41FUT00789", 410, "CHILD1", Prev, "20251211");
            Position("KR41FUT00789", 410, "CHILD1", Prev, 2, 300, 0);

            var master = new clsMAST_FP_INSTRUMENT_TB { INSTRUMENT_ID = "KR41FUT00789" };
            master.SelectOwn();
            // Moves both the master and its Prev position from CHILD1 to CHILD2.
            IBook.CreateBook("CHILD2").moveInstrumentToThis(master);

            // Checked on a book object newly returned by CreateBook rather than the one
            // addChildBook was called on.
            Assert.Equal(new[] { "CHILD1", "CHILD2" }, IBook.CreateBook("ROOTBOOK").ChildBookList_.Select(b => b.BookCode_).OrderBy(x => x));
            Assert.Equal("CHILD2", PositionRow("KR41FUT00789", Prev).BOOK_CD);
            var moved = new clsMAST_FP_INSTRUMENT_TB { INSTRUMENT_ID = "KR41FUT00789" };
            moved.SelectOwn();
            Assert.Equal("CHILD2", moved.BOOK_CD);
            // each new book got its KRW cash master
            Assert.Single(new clsMAST_FP_INSTRUMENT_TB().SelectHasCurrency("KRW", "CHILD2").Rows);
        }

        [Fact]
        public void Book_list_removal_and_roll_keep_to_their_book()
        {
            IBook.GetAllBooks(new System.Collections.ObjectModel.ObservableCollection<IBook>());
            IBook.CreateBook("ROOTBOOK").addChildBook("CHILD1", Prev, new DateTime(2099, 12, 31));
            IBook calc = IBook.CreateBook("CALCBOOK");
            calc.addChildBook("CALC1", Prev, new DateTime(2099, 12, 31));
            calc.addChildBook("CALC2", Prev, new DateTime(2099, 12, 31));

            var all = new List<IBook>();
            IBook.GetAllBookList(all);
            // The ordinal sort keeps the expected order independent of culture. Roots and children
            // are listed together.
            Assert.Equal(new[] { "CALC1", "CALC2", "CALCBOOK", "CHILD1", "ROOTBOOK" }, all.Select(b => b.BookCode_).OrderBy(x => x, StringComparer.Ordinal));

            // Removes CALC2 from CALCBOOK's children. CALC1 stays.
            calc.removeThisBook(IBook.CreateBook("CALC2"));
            Assert.Equal(new[] { "CALC1" }, IBook.CreateBook("CALCBOOK").ChildBookList_.Select(b => b.BookCode_));

            Position("KR41FUT00789", 410, "CHILD1", Prev, 2, 300, 0);
            Position("KR41FUT00799", 410, "CALC1", Prev, 3, 300, 0);
            new FinanceBook("CHILD1").makePositionFromPreDate(Prev, Calc);
            new FinanceBook("CALC1").makePositionFromPreDate(Prev, Calc);
            // Each FinanceBook rolls only its own book's Prev position, so Calc holds one row per
            // book.
            Assert.Equal(new[] { "CALC1", "CHILD1" }, new clsHITM_FP_POSITION_TB { POSITION_DT = D(Calc) }.Select().Rows.Cast<DataRow>()
                .Select(r => clsHITM_FP_POSITION_TB.Create(r).BOOK_CD).OrderBy(x => x));
        }

        [Fact]
        public void Policy_book_evaluates_and_policies_in_force_add_up_their_greeks()
        {
            var book = InsuranceBook.CreateBook("INSBOOK1", "Variable annuities");
            book.loadPolicy(Calc);
            // The book is only loaded and evaluated here. The fact checks that these calls
            // complete without throwing.
            book.evaluate(Calc);

            var inforce = new PoliciesInforce { PolicyPositionList_ = new List<PolicyPosition> {
                new PolicyPosition { Quantity_ = 100, Insurance_product_ = new 더든든_Insurance_product("VA-001") },
                new PolicyPosition { Quantity_ = 50, Insurance_product_ = new 더든든_Insurance_product("VA-001") } } };
            // the product's Delta 0.1, Gamma 0.2, Vega 0.3 times 150 units
            var greeks = inforce.greeks().GreekPositionList_;
            Assert.Equal(new[] { "Delta", "Gamma", "Vega" }, greeks.Select(g => g.Greek_.type_.ToString()));
            // Rounding to 9 places absorbs floating-point error in sums such as 0.1 × 100 + 0.1 ×
            // 50.
            Assert.Equal(new[] { 15.0, 30.0, 45.0 }, greeks.Select(g => Math.Round(g.GreekPositionAmount_, 9)));
        }

        /// <summary>
        /// Sets up a barrier option with 90% participation and strike 1.0, writes the instrument
        /// and engine texts, prices them for Calc, reads the result back and returns its NPV.
        /// </summary>
        static double BarrierNPV(QL_BarrierOption option, string id)
        {
            option.INSTRUMENT_ID_ = id;
            option.PartyRate_ = 0.9;
            option.Strike_ = 1.0;
            // The engine carries the same id as the option, so both texts describe one instrument.
            option.QL_PricingEngine_ = new QL_AnalyticBarrierEngine(new QL_ConstantGBMProcess(1.1, 0.05, 0.2)) { INSTRUMENT_ID_ = id };
            var inst = new System.Text.StringBuilder("#INSTRUMENT\r\n");
            option.write_str_db(inst);
            var engine = new System.Text.StringBuilder("#ENGINE\r\n");
            option.QL_PricingEngine_.write_str_db(engine);
            QL_Calculator.ql_calculate(Calc, id, inst.ToString(), engine.ToString());
            option.read_result(Calc, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FP_MASTER_3000_NORMAL);
            // NPV is read from the engine's additional results after read_result has filled them.
            return (double)((QL_Instrument.Results)option.QL_PricingEngine_.Results_).AdditionalResults_["NPV"];
        }

        [Fact]
        public void Barrier_options_priced_by_the_replacement_calculator_keep_in_out_parity()
        {
            // 2025-09-09 to 2026-09-09 is 365 days, so t below is exactly 1.0.
            var exercise = new QL_EuropeanExercise(new DateTime(2026, 9, 9));
            double upOut = BarrierNPV(new QL_UpOutCall(1.2, 0.0, exercise), "CAL3100TEST1");
            // A different id keeps the up-and-in result apart from the up-and-out one.
            double upIn = BarrierNPV(new QL_UpInCall(1.2, 0.0, exercise), "CAL3110TEST1");

            double t = (new DateTime(2026, 9, 9) - Calc).TotalDays / 365.0;
            // the engine's process (spot 1.1, rate 5%, volatility 20%; dividend 1%), 90% participation
            double vanilla = BlackScholes(true, 1.1, 1.0, t, 0.05, 0.01, 0.2);
            Assert.True(upOut > 0 && upIn > 0);
            // In-out parity: knock-out plus knock-in with the same barrier equals the vanilla
            // call, here scaled by the 0.9 participation, to within 1e-5.
            Assert.Equal(0.9 * vanilla, upOut + upIn, 1e-5);
        }
    }
}
