/*
 * Builds and books trades with the internal counterparty INTERNAL_FTP for fixed deposit-loan
 * instruments. The static factory creates the instrument and fills a trade record that uses the
 * notional as quantity, notional and account amount, with the rate as trade index. build_position
 * turns that record into a new position row whose P&L fields start at zero. cumulateTradeInfo
 * folds a later trade into this one, and cash_instock_insert writes one cash row for the trade.
 * Each of these reads DAO_, so it must be filled by the factory or some other way first.
 */
using System;
using QLNet;

using DatabaseLayer;

namespace InsuranceHedge
{
    public class Ftp_DepositLoanTradeInfo : TradeInfo
    {
        public Ftp_DepositLoanTradeInfo() { }

        /// <summary>
        /// Copies identifying and amount fields from the trade record into a new position record,
        /// with POSITION_ID drawn from the instrument ID and the trade date. NOTIONAL_AMT and
        /// ACCOUNT_AMT both take the trade's ACCOUNT_AMT. For a factory-made trade, ACCOUNT_AMT
        /// equals TRADE_QNT, so ACCOUNT_UNIT comes out as 1, e.g. 1,000,000 / 1,000,000.
        /// </summary>
        public override Position build_position()
        {
            Ftp_DepositLoanPosition position = new Ftp_DepositLoanPosition();
            position.DAO_ = new clsHITM_FP_POSITION_TB();

            position.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID, this.DAO_.TRADE_DT);
            position.DAO_.FP_MASTER_TYP = DAO_.FP_MASTER_TYP;
            position.DAO_.POSITION_DT = DAO_.TRADE_DT;
            position.DAO_.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            position.DAO_.INSTRUMENT_QNT = DAO_.TRADE_QNT;
            position.DAO_.EVAL_CURR = DAO_.TRADE_CURR;
            position.DAO_.CURR_RATE = DAO_.CURR_RATE;
            position.DAO_.NOTIONAL_AMT = DAO_.ACCOUNT_AMT;
            position.DAO_.ACCOUNT_AMT = DAO_.ACCOUNT_AMT;
            position.DAO_.ACCOUNT_UNIT = DAO_.ACCOUNT_AMT / DAO_.TRADE_QNT;
            position.DAO_.ACCOUNT_INDEX = DAO_.TRADE_INDEX;
            position.DAO_.EVAL_AMT = 0.0;
            position.DAO_.EVAL_PRICE = 0.0;
            position.DAO_.EVAL_ACCOUNT_PL = 0.0;
            position.DAO_.TRADE_PROFIT = 0.0;
            position.DAO_.TRADE_LOSS = 0.0; ;
            // Realised trade P&L and the fee carry over, while all evaluation and P&L totals start
            // at zero for later revaluation.
            position.DAO_.TRADE_TOTAL = this.DAO_.TRADE_PL;
            position.DAO_.TRANSACTION_FEE = this.DAO_.TRADE_FEE;
            position.DAO_.ETC_PL = 0.0;
            position.DAO_.TOTAL_ACCOUNT_PL = 0.0;
            position.DAO_.DAILY_EVAL_PL = 0.0;
            position.DAO_.DAILY_TOTAL_PL = 0.0;

            return position;
        }

        /// <summary>
        /// Only TRADE_UNIT is summed. Every other copied field is overwritten by the incoming
        /// trade, so quantity, amount and fee reflect the last trade passed in, not a running
        /// total.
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
            this.DAO_.TRADE_FEE_PAYMENT_DT = tradeInfo.DAO_.TRADE_FEE_PAYMENT_DT;
            this.DAO_.COUNTER_ID = tradeInfo.DAO_.COUNTER_ID;
        }

        /// <summary>
        /// The notional is used as quantity, notional and account amount alike. The deposit/loan
        /// flag goes only to the instrument, and BUY_SELL is fixed at 1 here.
        /// </summary>
        public static Ftp_DepositLoanTradeInfo makeFtp_DepositLoan_tradeInfo(DateTime tradeDate,
           string currency, long notional, bool depositLoanFlag, double rate)
        {
            Ftp_DepositLoanTradeInfo tradeInfo = new Ftp_DepositLoanTradeInfo();
            Ftp_DepositLoan instrument = Ftp_DepositLoan.CreateFixedDepositLoan(notional, tradeDate, currency, depositLoanFlag, rate);
            tradeInfo.Financial_instrument_ = instrument;

            tradeInfo.DAO_ = new clsHITM_TRADEINFO_TB();

            // The ID and sequence come from IDGenerator keyed by trade date. Dates are stored as
            // yyyyMMdd strings, and the time is the wall-clock time as HHmmss.
            tradeInfo.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.OTC, instrument.InstrumentType_, tradeDate);
            tradeInfo.DAO_.INSTRUMENT_ID = instrument.DAO_.INSTRUMENT_ID;
            tradeInfo.DAO_.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            tradeInfo.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate);
            tradeInfo.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.OTC);
            tradeInfo.DAO_.FP_MASTER_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            tradeInfo.DAO_.TRADE_UNIT = 1;
            tradeInfo.DAO_.TRADE_MULTIPLIER = 1;
            tradeInfo.DAO_.TRADE_CURR = currency;
            tradeInfo.DAO_.CURR_RATE = 1;
            tradeInfo.DAO_.TRADE_INDEX = rate;
            tradeInfo.DAO_.TRADE_INDEXUNIT = 1;

            tradeInfo.DAO_.BUY_SELL = 1;
            tradeInfo.DAO_.TRADE_QNT = notional;
            tradeInfo.DAO_.TRADE_NOTIONAL_AMT = notional;
            tradeInfo.DAO_.ACCOUNT_AMT = notional;
            tradeInfo.DAO_.TRADE_FEE = 0;
            tradeInfo.DAO_.TRADE_PL = 0;
            tradeInfo.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.COUNTER_ID = "INTERNAL_FTP";
            tradeInfo.DAO_.BOOKED_FLAG = 0;

            return tradeInfo;
        }

        /// <summary>
        /// IN_OUT is the negated BUY_SELL, so a factory-made trade (BUY_SELL 1) gets IN_OUT -1. The
        /// cash flow is the notional plus the fee signed by IN_OUT. With the factory fee of 0, a
        /// notional of 1,000,000 gives a cash flow of 1,000,000. The row is inserted whatever the
        /// amount, including zero.
        /// </summary>
        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
            clsHITM_CASH_INSTOCK_TB dao = new clsHITM_CASH_INSTOCK_TB();

            dao.NOTIONAL = DAO_.TRADE_NOTIONAL_AMT;
            dao.CASHFLOW_DT = DAO_.TRADE_DT;
            dao.CASHFLOW_TYP = 0;
            dao.CURR = DAO_.TRADE_CURR;
            dao.SEQ = 0;
            dao.CASH_MAST_ID = cash_mast_id;
            dao.BOOK_CD = book_cd;
            dao.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            dao.INSTRUMENT_TYP = DAO_.FP_MASTER_TYP;
            dao.IN_OUT = DAO_.BUY_SELL * (-1);
            dao.CASHFLOW = DAO_.TRADE_NOTIONAL_AMT + DAO_.TRADE_FEE * dao.IN_OUT;

            dao.Insert();
        }

        public override void build_instrument()
        {
            Financial_instrument_ = load_instrument();
        }
    }
}
