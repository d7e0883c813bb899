/*
 * Records KOSPI200 index futures trades and books their fees. The factory checks the contract code
 * against the tradable-futures table, creates the instrument, and fills the trade record using
 * that table's multiplier and a fixed fee rate. build_position, cumulateTradeInfo and
 * cash_instock_insert then work from that record. Only the fee is written as cash, rounded to a
 * whole amount, and nothing is written when it rounds to zero.
 */
using System;
using QLNet;

using DatabaseLayer;

namespace InsuranceHedge
{
    public class IndexFuturesTradeInfo : TradeInfo
    {
        public static double IndexMultiplier_ = 500000; //KOSPI200 index futures multiplier
        public static double TradeFeeRate_ = 0.000015;

        public IndexFuturesTradeInfo() { }         

        public override Position build_position()
        {
            IndexFututuesPosition position = new IndexFututuesPosition();
            position.DAO_ = new clsHITM_FP_POSITION_TB();

            position.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID, this.DAO_.TRADE_DT);
            position.DAO_.FP_MASTER_TYP = DAO_.FP_MASTER_TYP;
            position.DAO_.POSITION_DT = DAO_.TRADE_DT;
            position.DAO_.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            position.DAO_.INSTRUMENT_QNT = DAO_.TRADE_QNT;
            position.DAO_.EVAL_CURR = DAO_.TRADE_CURR;
            position.DAO_.CURR_RATE = DAO_.CURR_RATE;
            // The position notional is the trade notional, and ACCOUNT_AMT is 0 for factory-made
            // futures, so ACCOUNT_UNIT starts at 0 for any nonzero quantity.
            position.DAO_.NOTIONAL_AMT = DAO_.TRADE_NOTIONAL_AMT;
            position.DAO_.ACCOUNT_AMT = DAO_.ACCOUNT_AMT;
            position.DAO_.ACCOUNT_UNIT = DAO_.ACCOUNT_AMT / DAO_.TRADE_QNT;
            position.DAO_.ACCOUNT_INDEX = DAO_.TRADE_INDEX;
            position.DAO_.EVAL_AMT = 0.0;
            position.DAO_.EVAL_PRICE = 0.0;
            position.DAO_.EVAL_ACCOUNT_PL = 0.0;
            position.DAO_.TRADE_PROFIT = 0.0;
            position.DAO_.TRADE_LOSS = 0.0; ;
            position.DAO_.TRADE_TOTAL = this.DAO_.TRADE_PL;
            position.DAO_.TRANSACTION_FEE = this.DAO_.TRADE_FEE;
            position.DAO_.ETC_PL = 0.0;
            position.DAO_.TOTAL_ACCOUNT_PL = 0.0;
            position.DAO_.DAILY_EVAL_PL = 0.0;
            position.DAO_.DAILY_TOTAL_PL = 0.0;

            return position;
        }

        /// <summary>
        /// Sums TRADE_UNIT and overwrites the other listed fields with the incoming trade's values.
        /// Unlike the deposit-loan version, the fee payment date is not copied.
        /// </summary>
        public override void cumulateTradeInfo(TradeInfo tradeInfo)
        {
            this.DAO_.TRADE_UNIT += tradeInfo.DAO_.TRADE_UNIT;
            this.DAO_.TRADE_INDEX = tradeInfo.DAO_.TRADE_INDEX;
            this.DAO_.TRADE_INDEXUNIT = tradeInfo.DAO_.TRADE_INDEXUNIT;
            this.DAO_.TRADE_QNT = tradeInfo.DAO_.TRADE_QNT;
            this.DAO_.ACCOUNT_AMT = tradeInfo.DAO_.ACCOUNT_AMT;
            this.DAO_.TRADE_FEE = tradeInfo.DAO_.TRADE_FEE;
            this.DAO_.TRADE_PL = tradeInfo.DAO_.TRADE_PL;
            this.DAO_.COUNTER_ID = tradeInfo.DAO_.COUNTER_ID;
        }

        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
            clsHITM_CASH_INSTOCK_TB dao = new clsHITM_CASH_INSTOCK_TB();
            dao.NOTIONAL = Math.Round(DAO_.TRADE_NOTIONAL_AMT); //notional will be stored as a integer type
            dao.CASHFLOW_DT = DAO_.TRADE_DT;
            dao.CASHFLOW_TYP = 0; //trade fee type
            dao.CURR = "KRW";
            dao.SEQ = 0;
            dao.CASH_MAST_ID = cash_mast_id;
            dao.BOOK_CD = book_cd;
            dao.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            dao.INSTRUMENT_TYP = DAO_.FP_MASTER_TYP;
            // A buy (BUY_SELL 1) becomes IN_OUT -1 and a sell becomes 1. With a fee of 6,199, a
            // buy gives CASHFLOW -6,199. A zero quantity gives BUY_SELL 0 and so CASHFLOW 0.
            dao.IN_OUT = DAO_.BUY_SELL * (-1);
            dao.CASHFLOW = Math.Round(DAO_.TRADE_FEE*(double)dao.IN_OUT); //cash flow will be stored as a integer type
            // Rows are written only for a nonzero rounded fee, so zero-fee or zero-quantity trades
            // leave no cash row.
            if (Math.Abs(dao.CASHFLOW) > 0)
            {
                dao.Insert();
            }

        }

        public override void build_instrument()
        {
            Financial_instrument_ = load_instrument();
        }
       
    }

    public class Kospi200FuturesTradeInfo : IndexFuturesTradeInfo
    {
        public Kospi200FuturesTradeInfo() { }

        /// <summary>
        /// Throws if the contract code has no row in the tradable-futures table, before any
        /// instrument is created. The sign of quantity sets the direction.
        /// </summary>
        public static Kospi200FuturesTradeInfo makeKospi200f_tradeInfo(DateTime tradeDate,
            string availableTradeCD, int quantity, double tradeIndex)
        {

            Kospi200FuturesTradeInfo tradeInfo = new Kospi200FuturesTradeInfo();
            clsTRADABLE_KRX_INDEXFUTURES_TB db = new clsTRADABLE_KRX_INDEXFUTURES_TB();
            db.INST_KRX_CD = availableTradeCD;
            if (db.SelectOwn() == 0)
                throw new Exception("availableTradeCD does not exist : " + availableTradeCD);

            Kospi200Index_futures instrument =
                Kospi200Index_futures.CreateKOSPI200F(tradeDate, availableTradeCD, quantity, tradeIndex);

            instrument.Index_ = tradeIndex;

            tradeInfo.Financial_instrument_ = instrument;

            // The multiplier comes from the contract's table row, so it can differ from contract
            // to contract.
            double index_multiplier_ = db.INDEX_MULTIPLIER;
            double trade_fee_rate_ = 0.00003;
            tradeInfo.DAO_ = new clsHITM_TRADEINFO_TB();

            tradeInfo.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.Dynamic_Hedge, instrument.InstrumentType_, tradeDate);
            tradeInfo.DAO_.INSTRUMENT_ID = instrument.indexFuturesDAO_.INSTRUMENT_ID;
            tradeInfo.DAO_.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            tradeInfo.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate);
            tradeInfo.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.Dynamic_Hedge);
            tradeInfo.DAO_.FP_MASTER_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            // TRADE_UNIT is the value of one contract at the traded index, e.g. 275.5 x 250,000 =
            // 68,875,000. Convert.ToInt32 rounds to the nearest integer and throws when the value
            // is beyond the int range.
            tradeInfo.DAO_.TRADE_UNIT = Convert.ToInt32(tradeIndex * index_multiplier_);
            tradeInfo.DAO_.TRADE_MULTIPLIER = index_multiplier_;
            tradeInfo.DAO_.TRADE_CURR = "KRW";
            tradeInfo.DAO_.CURR_RATE = 1;
            tradeInfo.DAO_.TRADE_INDEX = tradeIndex;
            tradeInfo.DAO_.TRADE_INDEXUNIT = 1;
            tradeInfo.DAO_.BUY_SELL = Math.Sign(quantity); // buy : 1, sell -1
            tradeInfo.DAO_.TRADE_QNT = quantity;
            // The notional is unsigned: quantity -3 at 275.5 with multiplier 250,000 gives
            // 206,625,000. The fee then rounds 206,625,000 x 0.00003 = 6,198.75 to 6,199.
            // Math.Round rounds exact halves to even.
            tradeInfo.DAO_.TRADE_NOTIONAL_AMT = Math.Round(Math.Abs(Convert.ToDouble(quantity * tradeIndex * index_multiplier_)));
            // Futures trades carry no account amount, so the position's ACCOUNT_AMT and
            // ACCOUNT_UNIT start at zero.
            tradeInfo.DAO_.ACCOUNT_AMT = 0;
            tradeInfo.DAO_.TRADE_FEE = Math.Round(Math.Abs(tradeInfo.DAO_.TRADE_NOTIONAL_AMT*trade_fee_rate_));
            tradeInfo.DAO_.TRADE_PL = 0;
            tradeInfo.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.COUNTER_ID = "KRX";
            tradeInfo.DAO_.BOOKED_FLAG = 0;

            return tradeInfo;
        }
    }
}
