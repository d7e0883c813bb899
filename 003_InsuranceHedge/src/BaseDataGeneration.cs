/*
 * Generates a day's base data keyed by ReferenceDate_, which must be set before any call and is
 * formatted as yyyyMMdd for every table. generateAll first writes batch-job status rows, then
 * rebuilds positions, then books trading positions. init_generateAll runs generateAll only when no
 * batch rows exist yet for that date. Position building clears the day's positions, makes sure
 * each book has cash instruments, then builds positions for instruments booked before the
 * reference date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLayer;
using System.Data;
using System.Windows;
using System.IO;

namespace InsuranceHedge
{
    public class BaseDataGeneration
    {
        public DateTime ReferenceDate_ { get; set; }

        public BaseDataGeneration()
        {
        }

        /// <summary>
        /// Resets the batch-job rows for the reference date and inserts one row each for job IDs
        /// 100, 200, 300 and 500, reusing one object with status 0 and empty times.
        /// </summary>
        public void batchjob_result()
        {
            string CALC_DT = ReferenceDate_.ToString("yyyyMMdd");
            DatabaseLayer.clsHDAT_BATCHJOB_RESULT_TB rs = new DatabaseLayer.clsHDAT_BATCHJOB_RESULT_TB();
            rs.CALC_DT = CALC_DT;
            rs.DeleteDate();
            rs.DeleteDate();
            rs.START_TIME = "";
            rs.END_TIME = "";
            rs.DURATION_TIME = "";
            rs.STATUS = 0;
            rs.BATCH_JOB_ID = 100;
            rs.Insert();
            rs.BATCH_JOB_ID = 200;
            rs.Insert();
            rs.BATCH_JOB_ID = 300;
            rs.Insert();
            rs.BATCH_JOB_ID = 500;
            rs.Insert();
        }

        public void build_position()
        {
            CalendarManager clt = new CalendarManager(ReferenceDate_, clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.KOREA);
            // The previous Korean business day is passed with the reference date to each
            // instrument's position build.
            DateTime preoBDay = clt.preBusinessDay(ReferenceDate_);
            clsHITM_FP_POSITION_TB pos = new clsHITM_FP_POSITION_TB();
            pos.POSITION_DT = ReferenceDate_.ToString("yyyyMMdd");
            // Clears positions for the reference date before they are rebuilt.
            pos.DeleteDate();
            // Runs before the instrument master is read, so anything it books is seen by the
            // select below.
            build_cashMaster();
            clsMAST_FP_INSTRUMENT_TB mas = new clsMAST_FP_INSTRUMENT_TB();
            DataTable masDt = mas.Select();
            var instList = new List<Financial_instrument>();
            foreach (DataRow dr in masDt.Select())
            {
                var assetMAST = clsMAST_FP_INSTRUMENT_TB.Create(dr);
                var inst = Financial_instrument.CreateInstrument(assetMAST, true);
                instList.Add(inst);
            }
            foreach (var fp_instrument in instList)
            {
                var booked_DT = ConvertingTool.ToDateTime(fp_instrument.baseDAO_.BOOKED_DT);
                // Strict comparison: instruments booked on the reference date itself get no
                // position here.
                if (booked_DT.Date < ReferenceDate_.Date)
                {
                    fp_instrument.build_position(preoBDay, ReferenceDate_);
                }
            }
        }

        private void build_cashMaster()
        {
            clsMAST_BOOKINFO_TB bookInfo = new clsMAST_BOOKINFO_TB();
            // Every book returned here gets a KRW cash booking first.
            DataTable kwrBook = bookInfo.SelectBookNoKRWCash();
            foreach (var book in kwrBook.Select())
            {
                var book_cd = clsMAST_BOOKINFO_TB.Create(book);
                CurrencyCash.CurrencyCashBooking("KRW",book_cd.BOOK_CD,ReferenceDate_);
            }

            DataTable books = bookInfo.Select();
            clsHITM_CASH_INSTOCK_TB cashStock = new clsHITM_CASH_INSTOCK_TB();
            clsMAST_FP_INSTRUMENT_TB cashMaster = new clsMAST_FP_INSTRUMENT_TB();
            foreach (var book in books.Select())
            {
                var book_cd = clsMAST_BOOKINFO_TB.Create(book).BOOK_CD;
                DataTable cashInEachBook = cashStock.SelectCashesInEachBook(book_cd);
                foreach (var cash in cashInEachBook.Select())
                {
                    var cashObj = clsHITM_CASH_INSTOCK_TB.Create(cash);
                    var curr = cashObj.CURR;
                    DataTable curChk = cashMaster.SelectHasCurrency(curr, book_cd);
                    // KRW is skipped because the loop above already covers it; other currencies
                    // are booked only when the master has no row for that currency and book.
                    if (curChk.Rows.Count == 0 && curr != "KRW")
                    {
                        CurrencyCash.CurrencyCashBooking(curr, clsMAST_BOOKINFO_TB.Create(book).BOOK_CD, ReferenceDate_);
                    }
                }
            }
            
            // The same object used for the lookups now gets type 7000 and today's booking date set
            // before selecting. Each returned row is cast to CurrencyCash, so a row that creates
            // another instrument type throws InvalidCastException.
            cashMaster.FP_MASTER_TYP = 7000;
            cashMaster.BOOKED_DT = ReferenceDate_.ToString("yyyyMMdd");
            DataTable cashMasterAry = cashMaster.Select();
            foreach (var cash in cashMasterAry.Select())
            {
                var cashObj = clsMAST_FP_INSTRUMENT_TB.Create(cash);
                var cashCrr = (CurrencyCash)Financial_instrument.CreateInstrument(cashObj, true);
                cashCrr.build_cashPosition(ReferenceDate_);

            }
        }
        
        public void generateAll()
        {
            // Order matters: trading positions are built from the positions loaded after
            // build_position has run.
            batchjob_result();
            build_position();
            build_tradingPosition();
        }
        public void build_tradingPosition()
        {
            ProfitLossCalculator optSimul = new ProfitLossCalculator();
            optSimul.ReferenceDate_ = ReferenceDate_;
            optSimul.loadTradeInfo();
            DayPositions dp = new DayPositions();
            dp.loadPosition(ReferenceDate_);
            optSimul.calcaultePositionBooking(dp);
        }
        private void cashFlowFixing_calculation()
        {
            FP_CashFlowManager cfManager = new FP_CashFlowManager();
        }
        public void init_generateAll()
        {
            var batch = new DatabaseLayer.clsHDAT_BATCHJOB_RESULT_TB();
            batch.CALC_DT = ReferenceDate_.ToString("yyyyMMdd");
            // A positive row count means the date was already generated, so nothing runs.
            var count = batch.SelectOwn() > 0;
            if (!count)
            {
                generateAll();
            }
        }
    }

    [Serializable]
    public class NoMarketDataExistException : Exception
    {
        public NoMarketDataExistException() { }
        /// <summary>
        /// Builds the message as "id , date : query".
        /// </summary>
        public NoMarketDataExistException(string date, string id, string query) : base(id + " , " + date + " : " + query)
        { }

        public NoMarketDataExistException(string message) : base(message) { }
        public NoMarketDataExistException(string message, Exception inner) : base(message, inner) { }
        protected NoMarketDataExistException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
            base(info, context) { }
    }
}
