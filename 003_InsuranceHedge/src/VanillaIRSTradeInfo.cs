/*
 * Represents a vanilla interest rate swap trade, built either by the static factory from a
 * tradable code and quantity or from the change-notifying properties a view fills in. On the
 * property path, build_instrument must run before build_tradeDAO, which casts
 * Financial_instrument_ to VanillaIRS_instrument. Both paths end with a fresh trade DAO_, which
 * build_position and cash_instock_insert then read to make a position row and a fee cash row. The
 * static IndexMultiplier_ and TradeFeeRate_ are shared by every instance and read at each build.
 */
using System;

namespace InsuranceHedge
{
    public class VanillaIRSTradeInfo : TradeInfo
    {
        /// <summary>
        /// per one Multiplier
        /// </summary>
        public static double IndexMultiplier_ = 10000000000.0f;//10 Billion
        /// <summary>
        /// Fee rate applied to the absolute notional; while it is 0, every TRADE_FEE computed here
        /// rounds to 0.
        /// </summary>
        public static double TradeFeeRate_ = 0;

        #region MDAO

        /// <summary>
        /// Each setter below stores the value and then raises a change event under the property's
        /// own name, so bound views refresh; writing the field directly skips that event.
        /// </summary>
        string availableTradeCD_;
        public string AvailableTradeCD_
        {
            get { return availableTradeCD_; }
            set
            {
                availableTradeCD_ = value;
                RaisePropertyChangedEvent("AvailableTradeCD_");
            }
        }
        string bookName_;
        public string BookName_
        {
            get { return bookName_; }
            set
            {
                bookName_ = value;
                RaisePropertyChangedEvent("BookName_");
            }
        }
        /// <summary>
        /// Passed to CreateTradableCode as the fixed-pay flag in build_instrument.
        /// </summary>
        bool payRec_;               // 송취 Reversed
        public bool PayRec_
        {
            get { return payRec_; }
            set
            {
                payRec_ = value;
                RaisePropertyChangedEvent("PayRec_");
            }
        }
        /// <summary>
        /// Used as TRADE_UNIT in build_tradeDAO and passed to the instrument in build_instrument.
        /// </summary>
        double notional_;
        public double Notional_
        {
            get { return notional_; }
            set
            {
                notional_ = value;
                RaisePropertyChangedEvent("Notional_");
            }
        }
        /// <summary>
        /// Becomes TRADE_INDEX in build_tradeDAO and the trade index argument to
        /// CreateTradableCode.
        /// </summary>
        double price_;     
        public double Price_
        {
            get { return price_; }
            set
            {
                price_ = value;
                RaisePropertyChangedEvent("Price_");
            }
        }        
        string floatingIndexCD_;
        public string FloatingIndexCD_
        {
            get { return floatingIndexCD_; }
            set
            {
                floatingIndexCD_ = value;
                RaisePropertyChangedEvent("FloatingIndexCD_");
            }
        }
        /// <summary>
        /// Passed as the spread argument to CreateTradableCode in build_instrument.
        /// </summary>
        double spread_;
        public double Spread_
        {
            get { return spread_; }
            set
            {
                spread_ = value;
                RaisePropertyChangedEvent("Spread_");
            }
        }

        /// <summary>
        /// Feeds the trade ID, the trade sequence, TRADE_DT and the fee payment date in
        /// build_tradeDAO.
        /// </summary>
        DateTime tradeDate_;
        public DateTime TradeDate_
        {
            get { return tradeDate_; }
            set
            {
                tradeDate_ = value;
                RaisePropertyChangedEvent("TradeDate_");
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves all fields at their defaults; DAO_ and Financial_instrument_ are set later by the
        /// factory or the build methods.
        /// </summary>
        public VanillaIRSTradeInfo()
        {
        }
        #endregion
        #region build_position
        /// <summary>
        /// Copies identity, currency, notional and account amounts from the trade DAO_ into a new
        /// position row. Evaluation and P&amp;L fields start at 0, except TRADE_TOTAL, which takes
        /// TRADE_PL, and TRANSACTION_FEE, which takes TRADE_FEE.
        /// </summary>
        public override Position build_position()
        {
            VanillaIRSPosition res = new VanillaIRSPosition();
            res.DAO_ = new DatabaseLayer.clsHITM_FP_POSITION_TB();
            res.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID, this.DAO_.TRADE_DT);
            res.DAO_.FP_MASTER_TYP = this.DAO_.FP_MASTER_TYP;
            res.DAO_.POSITION_DT = this.DAO_.TRADE_DT;
            res.DAO_.INSTRUMENT_ID = this.DAO_.INSTRUMENT_ID;
            res.DAO_.INSTRUMENT_QNT = this.DAO_.TRADE_QNT;
            res.DAO_.EVAL_CURR = this.DAO_.TRADE_CURR;
            res.DAO_.CURR_RATE = this.DAO_.CURR_RATE;

            res.DAO_.NOTIONAL_AMT = this.DAO_.TRADE_NOTIONAL_AMT;

            res.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT;
            // The zero check keeps a zero quantity from dividing; otherwise ACCOUNT_AMT 300 with
            // TRADE_QNT 3 gives a unit of 100.
            if (this.DAO_.TRADE_QNT != 0)
            {
                res.DAO_.ACCOUNT_UNIT = this.DAO_.ACCOUNT_AMT / this.DAO_.TRADE_QNT;
            }
            else
            {
                res.DAO_.ACCOUNT_UNIT = 0;
            }
            // INDEX 항목
            res.DAO_.ACCOUNT_INDEX = this.DAO_.TRADE_INDEX;

            // 평가, 손익. 잔고는 Insert에서 Update시에 입력된다.
            res.DAO_.EVAL_AMT = 0;
            res.DAO_.EVAL_PRICE = 0;
            res.DAO_.EVAL_ACCOUNT_PL = 0;
            res.DAO_.TRADE_PROFIT = 0;
            res.DAO_.TRADE_LOSS = 0;
            // Both builders in this class set TRADE_PL to 0, so a fresh position starts with
            // TRADE_TOTAL 0.
            res.DAO_.TRADE_TOTAL = this.DAO_.TRADE_PL;
            res.DAO_.TRANSACTION_FEE = this.DAO_.TRADE_FEE;
            res.DAO_.ETC_PL = 0;
            res.DAO_.TOTAL_ACCOUNT_PL = 0;

            res.DAO_.DAILY_EVAL_PL = 0;
            res.DAO_.DAILY_TOTAL_PL = 0;

            return res;
        }
        #endregion
        #region tradeInfo Make
        /// <summary>
        /// Looks up the tradable swap row by code, creates the instrument, then fills a new trade
        /// DAO. The sign of quantity stays in TRADE_QNT, while notional and TRADE_NOTIONAL_AMT use
        /// its absolute value times 10 billion.
        /// </summary>
        public static VanillaIRSTradeInfo makeVanillaIRS_tradeInfo(DateTime tradeDate, string avavailableTradeCD,
            bool fixedPayFlag, int quantity, double tradeIndex, double spread)
        {
            // Convert class handles Pay/Rec notation. given fixedPayFlag and quantity 

            VanillaIRSTradeInfo tradeInfo = new VanillaIRSTradeInfo();

            DatabaseLayer.clsTRADABLE_OTC_VANILLA_IRS_TB tradeAvailableDAO = new DatabaseLayer.clsTRADABLE_OTC_VANILLA_IRS_TB();
            tradeAvailableDAO.INST_CD = avavailableTradeCD;
            tradeAvailableDAO.SelectOwn();
            ConvertingTool.TenorMuliplier(tradeAvailableDAO.MATURITY_TENOR);

            // The long literal makes the product be computed in 64 bits, so quantity -3 gives
            // 30,000,000,000 rather than an int overflow.
            double notional = Math.Abs(quantity * 10000000000L);

            VanillaIRS_instrument instrument = VanillaIRS_instrument.CreateTradableCode(avavailableTradeCD, fixedPayFlag,
               notional, quantity, tradeDate, tradeIndex, spread);
            // The DAO below reads InstrumentType_, SwapDAO_ and baseDAO_ from this instrument, so
            // it must be created first.
            tradeInfo.Financial_instrument_ = instrument;
            // 2016.2.3 : for possible implemetation, change all board lot numbers to related member variables. 
            // exept some exeptional situation like leverage of cash equuity, account ratio 
            double indexMultiplier = IndexMultiplier_;
            // For example, with a rate of 0.0001 and a notional of 30,000,000,000 the fee below
            // rounds to 3,000,000.
            double tradeFeeRate = TradeFeeRate_;

            //-----------------   TRADE CLASS -----------------
            // TradeID is only a unique number, and Instrument ID should be used for classification of instrument

            tradeInfo.DAO_ = new DatabaseLayer.clsHITM_TRADEINFO_TB();
            // The ID is built from the OTC trade type, the instrument type and the trade date,
            // while TRADE_SEQ comes separately from the date alone.
            tradeInfo.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.OTC, instrument.InstrumentType_, tradeDate);
            tradeInfo.DAO_.INSTRUMENT_ID = instrument.SwapDAO_.INSTRUMENT_ID;
            tradeInfo.DAO_.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            // Uses the current clock time rather than the trade date, so a back-dated trade still
            // records the time it was created.
            tradeInfo.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            tradeInfo.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate);

            // Stores the enum's integer value.
            tradeInfo.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.OTC);

            tradeInfo.DAO_.FP_MASTER_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            // With this fixed unit, TRADE_NOTIONAL_AMT below equals the notional given to the
            // instrument.
            tradeInfo.DAO_.TRADE_UNIT = 10000000000.0; // this is 10 billion
            tradeInfo.DAO_.TRADE_MULTIPLIER = indexMultiplier;
            tradeInfo.DAO_.TRADE_CURR = "KRW";
            tradeInfo.DAO_.CURR_RATE = 1;
            tradeInfo.DAO_.TRADE_INDEX = tradeIndex;
            tradeInfo.DAO_.TRADE_INDEXUNIT = 1;
            tradeInfo.DAO_.TRADE_QNT = quantity;
            // Rounded and made positive: quantity -2 gives 20,000,000,000.
            tradeInfo.DAO_.TRADE_NOTIONAL_AMT = Math.Round(Math.Abs(Convert.ToDouble(quantity * tradeInfo.DAO_.TRADE_UNIT)));

            // 통화옵션을 빼면 현물 TradeAmt는 0
            tradeInfo.DAO_.ACCOUNT_AMT = 0;

            // If this trade is Future, Commission will be calculated by number of trades.  
            // however if this trade is cash based tranasactions, Commission will calculated by Nominal_Principal amount.
            tradeInfo.DAO_.TRADE_FEE = Math.Round(Math.Abs(tradeInfo.DAO_.TRADE_NOTIONAL_AMT * tradeFeeRate));
            tradeInfo.DAO_.TRADE_PL = 0;   // BarDate 평가금액 - 거래금액 . 자동계산 Field
            // The fee is dated on the trade date itself.
            tradeInfo.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate.ToString("yyyyMMdd");

            tradeInfo.DAO_.COUNTER_ID = "OTC";
            tradeInfo.DAO_.BOOKED_FLAG = 0;

            return tradeInfo;
        }
        #endregion

        /// <summary>
        /// Rebuilds DAO_ from the bound properties. Unlike the factory, TRADE_UNIT is notional_, so
        /// quantity_ 2 with notional_ 5,000,000,000 gives TRADE_NOTIONAL_AMT 10,000,000,000.
        /// Financial_instrument_ must already be a VanillaIRS_instrument, so call build_instrument
        /// first; otherwise the casts throw.
        /// </summary>
        public void build_tradeDAO()
        {
            double indexMultiplier = IndexMultiplier_;
            double tradeFeeRate = TradeFeeRate_;

            //-----------------   TRADE CLASS -----------------
            // TradeID is only a unique number, and Instrument ID should be used for classification of instrument

            this.DAO_ = new DatabaseLayer.clsHITM_TRADEINFO_TB();
            this.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.OTC, 
                ((VanillaIRS_instrument)this.Financial_instrument_).InstrumentType_, tradeDate_);
            this.DAO_.INSTRUMENT_ID = ((VanillaIRS_instrument)this.Financial_instrument_).SwapDAO_.INSTRUMENT_ID;
            this.DAO_.TRADE_DT = tradeDate_.ToString("yyyyMMdd");
            // Uses the current clock time, as in the factory.
            this.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            this.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate_);

            this.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.OTC);

            this.DAO_.FP_MASTER_TYP = ((VanillaIRS_instrument)this.Financial_instrument_).baseDAO_.FP_MASTER_TYP;
            this.DAO_.TRADE_UNIT = notional_; 
            this.DAO_.TRADE_MULTIPLIER = indexMultiplier;
            this.DAO_.TRADE_CURR = "KRW";
            this.DAO_.CURR_RATE = 1;
            this.DAO_.TRADE_INDEX = price_;
            this.DAO_.TRADE_INDEXUNIT = 1;
            this.DAO_.TRADE_QNT = quantity_;
            this.DAO_.TRADE_NOTIONAL_AMT = Math.Round(Math.Abs(Convert.ToDouble(quantity_ * this.DAO_.TRADE_UNIT)));

            // 통화옵션을 빼면 현물 TradeAmt는 0
            this.DAO_.ACCOUNT_AMT = 0;

            // If this trade is Future, Commission will be calculated by number of trades.  
            // however if this trade is cash based tranasactions, Commission will calculated by Nominal_Principal amount.
            this.DAO_.TRADE_FEE = Math.Round(Math.Abs(this.DAO_.TRADE_NOTIONAL_AMT * tradeFeeRate));
            this.DAO_.TRADE_PL = 0;   // BarDate 평가금액 - 거래금액 . 자동계산 Field
            this.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate_.ToString("yyyyMMdd");

            this.DAO_.COUNTER_ID = "OTC";
            this.DAO_.BOOKED_FLAG = 0;
        }

        /// <summary>
        /// Inserts one cash row for the trade fee, with notional, date and instrument taken from
        /// DAO_. The sign is opposite to BUY_SELL, so a fee of 3,000,000 with BUY_SELL 1 gives
        /// IN_OUT -1 and CASHFLOW -3,000,000.
        /// </summary>
        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
            DatabaseLayer.clsHITM_CASH_INSTOCK_TB dao = new DatabaseLayer.clsHITM_CASH_INSTOCK_TB();
            dao.NOTIONAL = DAO_.TRADE_NOTIONAL_AMT;
            dao.CASHFLOW_DT = DAO_.TRADE_DT;
            dao.CASHFLOW_TYP =  0;   // FEE
            dao.CURR = "KRW";
            dao.SEQ = 0;
            dao.CASH_MAST_ID = cash_mast_id;   // building code
            dao.BOOK_CD = book_cd;
            dao.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            dao.INSTRUMENT_TYP = DAO_.FP_MASTER_TYP;   // 현물/선물로 구분
            dao.IN_OUT = DAO_.BUY_SELL * (-1); // buy : 1, sell -1;
            dao.CASHFLOW = DAO_.TRADE_FEE * dao.IN_OUT;  // 매수는 -, 매님는 +

            dao.Insert();
        }

        /// <summary>
        /// Builds the instrument from the bound properties and replaces any existing one;
        /// build_tradeDAO depends on this having run first.
        /// </summary>
        public override void build_instrument()
        {
            Financial_instrument_ = VanillaIRS_instrument.CreateTradableCode(AvailableTradeCD_, payRec_,
               notional_, quantity_, tradeDate_, price_, spread_);
        }

        /// <summary>
        /// Delegates to the base class's cumulateTradeDAO to merge the other trade into this one.
        /// </summary>
        public override void cumulateTradeInfo(TradeInfo tradeInfo)
        {
            cumulateTradeDAO(tradeInfo);
        }
    }
}
