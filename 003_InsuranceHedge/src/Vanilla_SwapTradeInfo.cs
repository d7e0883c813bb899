using System;

namespace InsuranceHedge
{
    //2016.2.12   현재는 OTC상품만 Swap 을 지원하고 있기 때문에 IRSWop.cs 에  Swap 관련 편의 기능을 제공한다.
    // 향후 Swap 이라는 개념으로 IRS , CRS 를 다룰 경우 commonly 사용되는 함수를 이곳에 정의한다

    public class Vanilla_SwapTradeInfo : TradeInfo
    {
        /// <summary>
        /// Unlike the IRS class, the multiplier is 1 and the unit is 1, so quantity equals the
        /// notional amount.
        /// </summary>
        public static double IndexMultiplier_ = 1;
        public static double TradeFeeRate_ = 0;

        /// <summary>
        /// Same as the IRS position build, except ACCOUNT_UNIT is always 0, so there is no division
        /// by quantity.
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
            res.DAO_.ACCOUNT_UNIT = 0;
            res.DAO_.ACCOUNT_INDEX = this.DAO_.TRADE_INDEX;

            // 평가, 손익. 잔고는 Insert에서 Update시에 입력된다. 
            res.DAO_.EVAL_AMT = 0;
            res.DAO_.EVAL_PRICE = 0;
            res.DAO_.EVAL_ACCOUNT_PL = 0;
            res.DAO_.TRADE_PROFIT = 0;
            res.DAO_.TRADE_LOSS = 0;
            res.DAO_.TRADE_TOTAL = this.DAO_.TRADE_PL;  // 손익 Trade총액의 Trade손익 합산
            res.DAO_.TRANSACTION_FEE = this.DAO_.TRADE_FEE;
            res.DAO_.ETC_PL = 0;

            res.DAO_.TOTAL_ACCOUNT_PL = 0;  // Mark to market 평가, Trade 손익 총액을 계좌에 누적시킨다.

            res.DAO_.DAILY_EVAL_PL = 0;
            res.DAO_.DAILY_TOTAL_PL = 0;

            return res;
        }


        #region static make
        /// <summary>
        /// The notional is taken as is, with no absolute value, so a negative notional stays
        /// negative in TRADE_QNT and the notional amount.
        /// </summary>
        public static Vanilla_SwapTradeInfo makeVanilla_Swap_tradeInfo(DateTime tradeDate, string avavailableTradeCD, long notional, bool fixedPayFlag, double tradeIndex)
        {
            Vanilla_SwapTradeInfo tradeinfo = new Vanilla_SwapTradeInfo();

            DatabaseLayer.clsTRADABLE_OTC_VANILLA_IRS_TB tradeAvailableDAO = new DatabaseLayer.clsTRADABLE_OTC_VANILLA_IRS_TB();
            tradeAvailableDAO.INST_CD = avavailableTradeCD;
            tradeAvailableDAO.SelectOwn();
            // The return value is discarded; this only throws if the stored tenor cannot be
            // parsed.
            ConvertingTool.TenorMuliplier(tradeAvailableDAO.MATURITY_TENOR);

            Vanilla_Swap instrument = Vanilla_Swap.CreateTradableCode(avavailableTradeCD, fixedPayFlag, notional, tradeDate,tradeIndex);
            tradeinfo.Financial_instrument_ = instrument;

            double indexMultiplier = IndexMultiplier_;
            double tradeFeeRate = TradeFeeRate_;

            //-----------------   TRADE CLASS -----------------
            // TradeID is only a unique number, and Instrument ID should be used for classification of instrument

            tradeinfo.DAO_ = new DatabaseLayer.clsHITM_TRADEINFO_TB();
            tradeinfo.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.OTC, instrument.InstrumentType_, tradeDate);
            tradeinfo.DAO_.INSTRUMENT_ID = instrument.SwapDAO_.INSTRUMENT_ID;
            tradeinfo.DAO_.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            tradeinfo.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            tradeinfo.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate);

            tradeinfo.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.OTC);

            tradeinfo.DAO_.FP_MASTER_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            tradeinfo.DAO_.TRADE_UNIT = 1;
            tradeinfo.DAO_.TRADE_MULTIPLIER = indexMultiplier;
            tradeinfo.DAO_.TRADE_CURR = "KRW";
            tradeinfo.DAO_.CURR_RATE = 1;
            tradeinfo.DAO_.TRADE_INDEX = tradeIndex;
            tradeinfo.DAO_.TRADE_INDEXUNIT = 1;
            // Quantity and notional amount are both the raw notional, since the unit is 1.
            tradeinfo.DAO_.TRADE_QNT = notional;
            tradeinfo.DAO_.TRADE_NOTIONAL_AMT = notional;

            // 통화옵션을 빼면 현물 TradeAmt는 0
            tradeinfo.DAO_.ACCOUNT_AMT = 0;

            // If this trade is Future, Commission will be calculated by number of trades.  
            // however if this trade is cash based tranasactions, Commission will calculated by Nominal_Principal amount.
            tradeinfo.DAO_.TRADE_FEE = Math.Round(Math.Abs(tradeinfo.DAO_.TRADE_NOTIONAL_AMT * tradeFeeRate));
            tradeinfo.DAO_.TRADE_PL = 0;   // BarDate 평가금액 - 거래금액 . 자동계산 Field
            tradeinfo.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate.ToString("yyyyMMdd");

            tradeinfo.DAO_.COUNTER_ID = "OTC";
            tradeinfo.DAO_.BOOKED_FLAG = 0;

            return tradeinfo;
        }
        #endregion

        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
            DatabaseLayer.clsHITM_CASH_INSTOCK_TB dao = new DatabaseLayer.clsHITM_CASH_INSTOCK_TB();
            dao.NOTIONAL = DAO_.TRADE_NOTIONAL_AMT;
            dao.CASHFLOW_DT = DAO_.TRADE_DT;
            dao.CASHFLOW_TYP = 0;   // FEE
            dao.CURR = "KRW";
            dao.SEQ = 0;
            dao.CASH_MAST_ID = cash_mast_id;
            dao.BOOK_CD = book_cd;
            dao.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            dao.INSTRUMENT_TYP = DAO_.FP_MASTER_TYP;
            // Sign reversed from BUY_SELL, so a buy yields a negative fee cashflow.
            dao.IN_OUT = DAO_.BUY_SELL * (-1); // buy : 1, sell -1;
            dao.CASHFLOW = DAO_.TRADE_FEE * dao.IN_OUT;

            dao.Insert();
        }

        public override void build_instrument()
        {
            Financial_instrument_ = load_instrument();
        }

        /// <summary>
        /// Trade unit is summed; every other listed field takes the incoming trade's value.
        /// </summary>
        public override void cumulateTradeInfo(TradeInfo tradeInfo)
        {
            cumulateTradeDAO(tradeInfo);
        }
    }
}
