/*
 * A swap position merges a trade's DAO figures into its own and can roll forward as a fresh
 * SwapPosition for a later date. It has no P&L step of its own.
 */
using DatabaseLayer;
using System;

namespace InsuranceHedge
{
    public class SwapPosition : Position
    {

        /// <summary>
        /// Changes this.DAO_ in place and never writes to tradePosition. For example, a held
        /// quantity of 100 merged with a trade of 50 gives 150, and the ACCOUNT_UNIT becomes the
        /// trade's value.
        /// </summary>
        public override void cumulatePosition(Position tradePosition)
        {
            // The quantity, amount and P&L fields are summed; the unit and price fields are
            // overwritten with the trade's values, so the last merged trade decides them.
            this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT;
            this.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT + tradePosition.DAO_.NOTIONAL_AMT;
            this.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT + tradePosition.DAO_.ACCOUNT_AMT;
            this.DAO_.ACCOUNT_UNIT = tradePosition.DAO_.ACCOUNT_UNIT;
            this.DAO_.EVAL_AMT = this.DAO_.EVAL_AMT + tradePosition.DAO_.EVAL_AMT;
            this.DAO_.EVAL_PRICE = tradePosition.DAO_.EVAL_PRICE;
            this.DAO_.EVAL_ACCOUNT_PL = this.DAO_.EVAL_ACCOUNT_PL + tradePosition.DAO_.EVAL_ACCOUNT_PL;
            this.DAO_.TRADE_PROFIT = this.DAO_.TRADE_PROFIT + tradePosition.DAO_.TRADE_PROFIT;
            this.DAO_.TRADE_LOSS = this.DAO_.TRADE_LOSS + tradePosition.DAO_.TRADE_LOSS;
            this.DAO_.TRADE_TOTAL = this.DAO_.TRADE_TOTAL + tradePosition.DAO_.TRADE_TOTAL;
            this.DAO_.TRANSACTION_FEE = this.DAO_.TRANSACTION_FEE + tradePosition.DAO_.TRANSACTION_FEE;
            this.DAO_.ETC_PL = this.DAO_.ETC_PL + tradePosition.DAO_.ETC_PL;
            this.DAO_.TOTAL_ACCOUNT_PL = this.DAO_.TOTAL_ACCOUNT_PL + tradePosition.DAO_.TOTAL_ACCOUNT_PL;
            this.DAO_.DAILY_EVAL_PL = this.DAO_.DAILY_EVAL_PL + tradePosition.DAO_.DAILY_EVAL_PL;
            this.DAO_.DAILY_TOTAL_PL = this.DAO_.DAILY_TOTAL_PL + tradePosition.DAO_.DAILY_TOTAL_PL;

        }


        /// <summary>
        /// The clone is created as a SwapPosition so it keeps this merge behaviour, and
        /// nextDatepositionBaseCopy fills in the shared fields for nextDate.
        /// </summary>
        public override Position nextDateClone(DateTime nextDate)
        {
            Position newpos = new SwapPosition();
            nextDatepositionBaseCopy(newpos, nextDate);
            return newpos;
        }

        /// <summary>
        /// Left empty, so a swap adds nothing to the P&amp;L calculation.
        /// </summary>
        public override void calculatePL_impl()
        {
        }
    }
}
