/*
 * Runs a one-year simulated hedge book against the database. doTest2 opens the shared connection,
 * clears the result, position, trade, cash flow and swap tables, then generates mock trades. For
 * each trading day it rolls positions forward from the previous trading day and loads them. It
 * then posts that day's trades, books them into the day's positions, reprices the financial
 * masters and evaluates. HedgeTradingViewModel posts each trade: it registers the instrument
 * master, stamps and inserts the trade row, books its fee cash and queues it for booking.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DatabaseLayer;
using QLNet;

namespace InsuranceHedge
{
    public class HedgeTest
    {
        public HedgeTest()
        {
        }

        public HedgeReportData hedgeReportData()
        {
            HedgeReportData hrd = new HedgeReportData();
            // The report data pulls its contents from this test object.
            hrd.readTest(this);
            return hrd;
        }

        public void doTest2()
        {
            DataBaseConnection.SqlConnection_.Open();
            clsHITM_FP_GREEKRESULT_TB.TableClear();
            
            ProgramVariable.Initialize();
            DateTime refDate = new DateTime(2014, 1, 5);
            DateTime endDate = refDate.AddYears(1);
            MockTradeGenerator mockTG = new MockTradeGenerator();
            mockTG.makeMockTrading(refDate, endDate);

            string bookCode = "testHedgeBook";

            // These tables are cleared after the mock trades are generated, so each run books into
            // empty tables.
            DatabaseLayer.clsHITM_FP_POSITION_TB.TableClear();
            DatabaseLayer.clsHITM_TRADEINFO_TB.TableClear();
            DatabaseLayer.clsMAST_CF_VANILLA_FLOATING_TB.TableClear();
            DatabaseLayer.clsMAST_CF_FIXED_TB.TableClear();
            DatabaseLayer.clsMAST_SWAP_TB.TableClear();

            HedgeTradingViewModel htvm = new HedgeTradingViewModel();
            htvm.TradingDate_ = refDate;
            htvm.FinancialMasterManager_ = new FinancialMasterManager();
            htvm.ProfitLossCalculator_ = new ProfitLossCalculator();            
            htvm.FinanceBook_ = new FinanceBook(bookCode);

            int co = mockTG.DailyTrades_.Count;

            for (int i = 0; i < mockTG.DailyTrades_.Count; i++)
            {
                DateTime date = mockTG.DailyTrades_[i].refDate;

                // The first day rolls positions from the day before it; later days roll from the
                // previous entry's date, which skips non-trading days in between.
                htvm.FinanceBook_.makePositionFromPreDate(i == 0 ? date.AddDays(-1) : mockTG.DailyTrades_[i - 1].refDate, date);
                htvm.FinanceBook_.loadPosition(date);

                htvm.doTrades(mockTG.DailyTrades_[i].trades);

                // Booking must follow doTrades, because it consumes the trades that doTrades
                // queued in the profit and loss calculator.
                htvm.booking();

                htvm.FinancialMasterManager_.calculatePrice(date);

                htvm.evaluate();

                System.Console.WriteLine(date.ToString("yyyyMMdd") + " : ..................................");
            }

            
        }
    }
    
    public class HedgeBookViewModel
    {
        public HedgeBookViewModel()
        {
        }

        public void doTrading()
        {
        }
    }

    public class HedgeTradingViewModel
    {
        /// <summary>
        /// FinanceBook_, ProfitLossCalculator_ and FinancialMasterManager_ are not created by the
        /// constructor and must be assigned before any trade is posted.
        /// </summary>
        public FinanceBook FinanceBook_;
        public ProfitLossCalculator ProfitLossCalculator_;
        public FinancialMasterManager FinancialMasterManager_;

        public MakeTradeInfo TradeMaker_;

        public DateTime TradingDate_
        {
            get
            {
                // The trading date lives on TradeMaker_, so it is readable only while TradeMaker_
                // is non-null.
                return this.TradeMaker_.TradingDate_;
            }
            set
            {
                this.TradeMaker_.TradingDate_ = value;
            }
        }

        public List<HedgeBookViewModel> HedgeBookViewModelList_; 

        public HedgeTradingViewModel()
        {
            this.TradeMaker_ = new MakeTradeInfo();
        }

        public void doTrade(TradeInfo ti)
        {
            
            this.accumulate(ti);
        }

        public void doTrades(List<TradeInfo> ti)
        {

            for (int i = 0; i < ti.Count; i++)
            {
                this.accumulate(ti[i]);
            }
        }


        private void accumulate(TradeInfo ti)
        {
            // The master is registered under the current trading date and book before the trade
            // row is written.
            this.FinancialMasterManager_.addFinancialMaster(ti.Financial_instrument_, this.TradingDate_, this.FinanceBook_.BookCode_);

            ti.DAO_.BOOK_CD = this.FinanceBook_.BookCode_;           

            ti.DAO_.Insert();

            // The sequence counter advances once per posted trade.
            this.TradeMaker_.trade_seq_++;

            // Fee cash is posted to the book's cash account for the fee's currency.
            string dashcash_id = this.FinanceBook_.getCashID(ti.TradeFee_.Currency_);
            ti.cash_instock_insert(this.FinanceBook_.BookCode_, dashcash_id);

            this.ProfitLossCalculator_.accumulate(ti);
        }

        public void booking()
        {
            this.ProfitLossCalculator_.calcaultePositionBooking(this.FinanceBook_.DayPositions_);
        }

        public void liveEvaluate()
        {

        }

        
        public void evaluate()
        {
        }
    }
}
