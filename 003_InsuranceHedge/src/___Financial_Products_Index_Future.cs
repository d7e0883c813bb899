/*
 * Defines listed index futures and index options as instruments. A KOSPI200 future is created from
 * its exchange-code record, which fills a base master, a futures detail row and one zero-amount
 * receive flow paid at maturity; bookingMaster then writes the two master rows. Its calculate
 * reads the underlying index close and the position's account index for the date and inserts one
 * greek-result row holding a delta and a valuation. The option base class loads its detail row,
 * has no cash-flow schedule, and rebuilds empty result rows after deleting a date's results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using QLNet;

using DatabaseLayer;


namespace InsuranceHedge
{
    #region Index_Futures

    // Futures's master info and calculated result are saved in same table.
    public abstract class Index_Futures : Financial_instrument
    {
        /// <summary>
        /// Each new future gets its own empty detail row, type and flow list.
        /// </summary>
        public Index_Futures()
        {
            indexFuturesDAO_ = new clsMAST_INDEXFUTURES_TB();
            InstrumentType_ = InstrumentType.Futurs;
            FP_CashFlowList_ = new List<FP_CashFlow>();
        }

        public List<FP_CashFlow> FP_CashFlowList_ { get; set; }

        public double Index_ { get; set; }

        public clsMAST_INDEXFUTURES_TB indexFuturesDAO_ { get; set; }

        /// <summary>
        /// The base master is booked before the futures detail row is inserted.
        /// </summary>
        public override void bookingMaster(DateTime bookingDate, string book_cd)
        {
            fpMasterBaseBooking(bookingDate, book_cd);
            indexFuturesDAO_.Insert();
        }


        /// <summary>
        /// Fills the detail row by instrument ID and throws when no row matches.
        /// </summary>
        public override void loadDetail(string instID)
        {
            indexFuturesDAO_.INSTRUMENT_ID = instID;
            if (indexFuturesDAO_.SelectOwn() == 0) throw new Exception("detail master information does not exist : " + instID);
        }


        /// <summary>
        /// Deletes the greek results for this instrument and date; unlike the option version, it
        /// rebuilds no empty rows.
        /// </summary>
        public override void delete_result(string calcDateStr, string instID)
        {
            clsHITM_FP_GREEKRESULT_TB greek_result = new clsHITM_FP_GREEKRESULT_TB();
            greek_result.CALC_DT = calcDateStr;

            greek_result.DeleteDate(instID);
        }

    }

    /// <summary>
    /// KOSPI200Index_futures
    /// 
    /// </summary>
    public class Kospi200Index_futures : Index_Futures
    {
        public Kospi200Index_futures()
        {
        }

        /// <summary>
        /// Builds an instrument from a KRX code without inserting anything itself; the base master
        /// takes the exchange name, dates and multiplier, and the detail row takes the contract
        /// terms.
        /// </summary>
        public static Kospi200Index_futures CreateKOSPI200F(DateTime tradeDate, string krxCode, int quantity, double tradeIndex)
        {
            clsTRADABLE_KRX_INDEXFUTURES_TB krx = new clsTRADABLE_KRX_INDEXFUTURES_TB();
            krx.INST_KRX_CD = krxCode;
            krx.SelectOwn();

            Kospi200Index_futures index_f = new Kospi200Index_futures();

            string instID = IDGenerator.getNewInstrumentID(index_f.InstrumentType_, tradeDate, index_f);

            // base master
            index_f.baseDAO_.INSTRUMENT_ID = instID;
            index_f.baseDAO_.INSTRUMENT_NM = krx.INST_NM;
            index_f.baseDAO_.FP_MASTER_TYP = IDGenerator.KRXCodetoFP_MASTER_TYP(krxCode);
            // The base master's NOTIONAL holds the multiplier alone, while the detail row's
            // NOTIONAL holds the full contract value.
            index_f.baseDAO_.NOTIONAL = Convert.ToDouble(krx.INDEX_MULTIPLIER);
            index_f.baseDAO_.PRICE = tradeIndex;
            index_f.baseDAO_.QUANTITY = quantity;
            index_f.baseDAO_.CURR = "KRW";
            index_f.baseDAO_.FX_RATE = 1.0;
            index_f.baseDAO_.EFFECTIVE_DT = krx.EFFECTIVE_DT;
            index_f.baseDAO_.MATURITY_DT = krx.MATURITY_DT;
            index_f.baseDAO_.COMPOSITE_ID = "";
            index_f.baseDAO_.COMPOSITE_TYP = 0;
            index_f.baseDAO_.BOOKED_DT = tradeDate.ToString("yyyyMMdd");
            index_f.baseDAO_.CLOSED_DT = "20991231";

            // index_futres master
            index_f.indexFuturesDAO_.INSTRUMENT_ID = instID;
            index_f.indexFuturesDAO_.INSTRUMENT_TYP = Convert.ToInt32(index_f.InstrumentType_);
            // Contract value is always positive and the sign stays in QUANTITY: -3 contracts at
            // 350.0 with a multiplier of 250,000 give 262,500,000.
            index_f.indexFuturesDAO_.NOTIONAL = Math.Abs(quantity * tradeIndex * krx.INDEX_MULTIPLIER);
            index_f.indexFuturesDAO_.QUANTITY = quantity;
            index_f.indexFuturesDAO_.INDEX_MULTIPLIER = krx.INDEX_MULTIPLIER;
            index_f.indexFuturesDAO_.UNDERLYING_INDEX_CD = krx.UNDERLYING_CD; ;
            index_f.indexFuturesDAO_.CURR = "KRW";
            index_f.indexFuturesDAO_.EFFECTIVE_DT = krx.EFFECTIVE_DT;
            index_f.indexFuturesDAO_.MATURITY_DT = krx.MATURITY_DT;

            CalendarManager cal = new CalendarManager(tradeDate, clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.KOREA);
            // The single flow receives a zero amount on the maturity date and accrues from the
            // trade date to maturity, carrying the detail row's notional.
            FP_SimpleCashFlow cf = new FP_SimpleCashFlow();
            cf.DAO_ = new clsMAST_CF_SIMPLE_TB();
            DateTime paymentdt = ConvertingTool.ToDateTime(krx.MATURITY_DT);

            cf.DAO_.LEG_ID = instID;
            cf.DAO_.LEG_TYP = (int)clsMAST_LEG_TB.LEG_TYP_Type.FUTURES;
            cf.DAO_.NOTIONAL = index_f.indexFuturesDAO_.NOTIONAL;
            cf.DAO_.AMOUNT = 0.0;
            cf.DAO_.CALC_START_DT = tradeDate.ToString("yyyyMMdd");
            cf.DAO_.CALC_END_DT = paymentdt.ToString("yyyyMMdd");
            cf.DAO_.CASHFLOW_DT = paymentdt.ToString("yyyyMMdd");
            cf.DAO_.PAY_RECEIVE = (int)clsMAST_LEG_TB.PAY_RECEICE_Type.RECEIVE;
            cf.DAO_.PAYMENT_DT = cf.DAO_.CASHFLOW_DT;
            index_f.FP_CashFlowList_.Add(cf);

            return index_f;
        }

        public override Control view(bool isBooked = false)
        {
            Kospi200Index_futuresView view = new Kospi200Index_futuresView();

            view.read_instrument(this);

            return view;
        }

        /// <summary>
        /// Needs a market value for the underlying index on calcDate and a position row for the
        /// instrument on that date; either missing throws before anything is written.
        /// </summary>
        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
            // calculate for deltahedge
            clsHDAT_MARKETDATA_TB indexpar = new clsHDAT_MARKETDATA_TB();

            string calcDateStr = calcDate.ToString("yyyyMMdd");

            indexpar.REF_DT = calcDateStr;
            indexpar.INDEX_CD = indexFuturesDAO_.UNDERLYING_INDEX_CD;

            int selectCnt = indexpar.SelectOwn();
            if (selectCnt == 0) throw new Exception("market data does not exist : " + calcDateStr + " " + indexpar.INDEX_CD);

            double KOSPI200_index = indexpar.LAST;

            clsHITM_FP_POSITION_TB position = new clsHITM_FP_POSITION_TB();
            position.INSTRUMENT_ID = baseDAO_.INSTRUMENT_ID;
            position.POSITION_DT = calcDateStr;

            if (position.SelectOwn() == 0) throw new Exception("position load fail : " + calcDateStr + " " + position.INSTRUMENT_ID);
            double position_index = position.ACCOUNT_INDEX;

            clsHITM_FP_GREEKRESULT_TB greekres = new clsHITM_FP_GREEKRESULT_TB();
            greekres.FP_GREEKRESULT_ID = IDGenerator.getNewGreekResultID(baseDAO_.INSTRUMENT_ID, calcDateStr);
            greekres.SEQ = 1;
            greekres.CALC_DT = calcDateStr;
            greekres.INSTRUMENT_ID = baseDAO_.INSTRUMENT_ID;
            greekres.UNDERLYING_ID = indexFuturesDAO_.UNDERLYING_INDEX_CD;
            greekres.UNDERLYING_VALUE = KOSPI200_index;

            DateTime maturity = ConvertingTool.ToDateTime(indexFuturesDAO_.MATURITY_DT);
            // Calendar days to maturity over 365, so 91 days give about 0.249 and a date past
            // maturity gives a negative value.
            double timebyYear = (maturity - calcDate).TotalDays / 365.0 ;

            // Quantity × index × multiplier × exp(0.03 × years): 2 contracts at 300 with
            // multiplier 250,000 and 0.25 years give 150,000,000 × 1.007528 ≈ 151,129,227.
            greekres.DELTA = Math.Round(indexFuturesDAO_.QUANTITY * KOSPI200_index * indexFuturesDAO_.INDEX_MULTIPLIER * Math.Exp(0.03 * timebyYear));
            // Gain against the position's account index: 2 contracts, index 300 against 295,
            // multiplier 250,000 give 2,500,000; a short position turns the sign.
            greekres.CALC_PRICE = Math.Round(indexFuturesDAO_.QUANTITY * (KOSPI200_index - position_index) * indexFuturesDAO_.INDEX_MULTIPLIER);            
            greekres.CALCULATED_FLAG = 1;
            // Stamped with the wall-clock time of the run, as HHmmss.
            greekres.CALCULATED_TIME = DateTime.Now.ToString("HHmmss");
            greekres.CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.DELTA_CALC;

            greekres.Insert();
            
        }

        /// <summary>
        /// Deletes the base master before the futures detail row, both keyed by the instrument ID.
        /// </summary>
        public override void delete_instrument()
        {
            baseDAO_.DeleteInst(baseDAO_.INSTRUMENT_ID);
            indexFuturesDAO_.DeleteID(baseDAO_.INSTRUMENT_ID);
        }

        /// <summary>
        /// Appends to the caller's list without clearing it or checking for an entry already there.
        /// </summary>
        public override void underlyingList(List<string> unders)
        {
            unders.Add("KOSPI200");
        }

        public override void setParameter(DateTime refDate)
        {
            return ;
        }

        /// <summary>
        /// Loads the stored simple flows of the futures leg (LEG_ID is the instrument ID).
        /// </summary>
        public override void loadCashflow()
        {
            // Clearing first makes a reload replace the list instead of adding to it.
            FP_CashFlowList_.Clear();

            clsMAST_CF_SIMPLE_TB cfDB = new clsMAST_CF_SIMPLE_TB();
            cfDB.LEG_ID = baseDAO_.INSTRUMENT_ID;
            foreach (System.Data.DataRow dr in cfDB.Select().Select())
            {
                FP_SimpleCashFlow cf = new FP_SimpleCashFlow();
                cf.DAO_ = clsMAST_CF_SIMPLE_TB.Create(dr);
                FP_CashFlowList_.Add(cf);
            }
        }

        /// <summary>
        /// The futures flow has a fixed zero amount, so there are no cash-flow results to load.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
        }
    }

    #endregion

    #region Index_Option
    /// <summary>
    /// Index_Option
    /// 
    /// just only define once!!
    /// 
    /// </summary>

    public abstract class Index_Option : Financial_instrument
    {
        public List<FP_CashFlow> FP_CashFlowList_ { get; set; }
        /// <summary>
        /// Filled by loadDetail or by the subclass before bookingMaster inserts it.
        /// </summary>
        public clsMAST_INDEXOPTION_TB indexOptionDAO_;

        public Index_Option()
        {
            indexOptionDAO_ = new clsMAST_INDEXOPTION_TB();
            InstrumentType_ = InstrumentType.Option;
            FP_CashFlowList_ = new List<FP_CashFlow>();
        }

        public double Index_ { get; set; }

        /// <summary>
        /// Same order as the futures: base master first, then the option detail row.
        /// </summary>
        public override void bookingMaster(DateTime bookingDate, string book_cd)
        {
            fpMasterBaseBooking(bookingDate, book_cd);
            indexOptionDAO_.Insert();
        }


        /// <summary>
        /// Throws when the instrument ID has no option detail row.
        /// </summary>
        public override void loadDetail(string inst_cd)
        {
            indexOptionDAO_.INSTRUMENT_ID = inst_cd;
            if (indexOptionDAO_.SelectOwn() == 0) throw new Exception("detail master information does not exist : " + inst_cd);
        }


        public override void delete_result(string calcDateStr, string instID)
        {
            // Only CALC_DT is set before deleting, and the instrument ID is passed to DeleteDate.
            clsHITM_FP_GREEKRESULT_TB greek_result = new clsHITM_FP_GREEKRESULT_TB();
            greek_result.CALC_DT = calcDateStr;

            greek_result.DeleteDate(instID);
            // calculate only updates the result row, so the cleared date gets its empty rows back.
            build_emptyResult(ConvertingTool.ToDateTime(calcDateStr));
        }

        /// <summary>
        /// An index option has no cash-flow schedule.
        /// </summary>
        public override void loadCashflow()
        {
            FP_CashFlowList_.Clear();
        }

        /// <summary>
        /// An option has no cash-flow results to load.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
        }

        /// <summary>
        /// No parameters are prepared at this level.
        /// </summary>
        public override void setParameter(DateTime refDate)
        {
        }
    }

    #endregion
}
