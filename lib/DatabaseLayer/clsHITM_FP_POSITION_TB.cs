/*
 * Row of table HITM_FP_POSITION with updates and deletes keyed on position date and instrument.
 * Updates go through update_by, which is given the key columns for the WHERE clause and the
 * columns to write: Update writes every other column, UpdateCalculatedPosition only the evaluation
 * and P/L results, and UpdateBookChange only BOOK_CD. The key values for the updates and for
 * DeleteDate come from the row's properties, so they must be set before the call; DeleteInst and
 * DeleteInstDate take theirs as arguments.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_FP_POSITION.</summary>
    public class clsHITM_FP_POSITION_TB : clsTB_Base<clsHITM_FP_POSITION_TB>
    {
        public string POSITION_ID { get { return Get<string>(); } set { Set(value); } }
        public string POSITION_DT { get { return Get<string>(); } set { Set(value); } }
        public string BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int FP_MASTER_TYP { get { return Get<int>(); } set { Set(value); } }
        public double INSTRUMENT_QNT { get { return Get<double>(); } set { Set(value); } }
        public string EVAL_CURR { get { return Get<string>(); } set { Set(value); } }
        public double CURR_RATE { get { return Get<double>(); } set { Set(value); } }
        public double NOTIONAL_AMT { get { return Get<double>(); } set { Set(value); } }
        public double ACCOUNT_AMT { get { return Get<double>(); } set { Set(value); } }
        public double ACCOUNT_UNIT { get { return Get<double>(); } set { Set(value); } }
        public double ACCOUNT_INDEX { get { return Get<double>(); } set { Set(value); } }
        public double EVAL_AMT { get { return Get<double>(); } set { Set(value); } }
        public double EVAL_PRICE { get { return Get<double>(); } set { Set(value); } }
        public double EVAL_ACCOUNT_PL { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_PROFIT { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_LOSS { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_TOTAL { get { return Get<double>(); } set { Set(value); } }
        public double TRANSACTION_FEE { get { return Get<double>(); } set { Set(value); } }
        public double ETC_PL { get { return Get<double>(); } set { Set(value); } }
        public double TOTAL_ACCOUNT_PL { get { return Get<double>(); } set { Set(value); } }
        public double DAILY_EVAL_PL { get { return Get<double>(); } set { Set(value); } }
        public double DAILY_TOTAL_PL { get { return Get<double>(); } set { Set(value); } }

        // what the daily P/L calculation writes: the EVAL_* and *_PL columns
        static readonly string[] calculated_ = { "EVAL_AMT", "EVAL_PRICE", "EVAL_ACCOUNT_PL", "ETC_PL", "TOTAL_ACCOUNT_PL", "DAILY_EVAL_PL", "DAILY_TOTAL_PL" };

        /// <summary>Updates the whole row of POSITION_DT + INSTRUMENT_ID.</summary>
        public int Update()
        {
            // Both keys go into the WHERE clause and are left out of the written columns, so they
            // only select the row.
            string[] keys = { "POSITION_DT", "INSTRUMENT_ID" };
            // Every name in Columns_ other than the two keys becomes a written column.
            return update_by(keys, Columns_.Select(c => c.Name).Where(c => !keys.Contains(c)).ToArray());
        }

        /// <summary>Writes the evaluation and P/L columns of POSITION_DT + INSTRUMENT_ID.</summary>
        public int UpdateCalculatedPosition()
        {
            // Only the seven columns of calculated_ are written; quantities, amounts, the TRADE_*
            // columns and BOOK_CD stay as stored.
            return update_by(new[] { "POSITION_DT", "INSTRUMENT_ID" }, calculated_);
        }

        /// <summary>Moves every position row of INSTRUMENT_ID to BOOK_CD.</summary>
        public int UpdateBookChange()
        {
            // This update is keyed on INSTRUMENT_ID alone, so the instrument's rows on every
            // POSITION_DT move, past dates included.
            return update_by(new[] { "INSTRUMENT_ID" }, new[] { "BOOK_CD" });
        }

        /// <summary>Deletes the positions of POSITION_DT.</summary>
        public int DeleteDate()
        {
            // Uses this object's POSITION_DT rather than an argument, so set it first; every
            // instrument's row on that date is removed.
            return execute("DELETE FROM " + TableName_ + " WHERE POSITION_DT = @p0", POSITION_DT);
        }

        /// <summary>
        /// Removes the instrument's positions on every date.
        /// </summary>
        public int DeleteInst(string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", instrumentID);
        }

        public int DeleteInstDate(string positionDate, string instrumentID)
        {
            // positionDate is matched as text against POSITION_DT, so it must have exactly the
            // stored format; @p0 binds the date and @p1 the instrument.
            return execute("DELETE FROM " + TableName_ + " WHERE POSITION_DT = @p0 AND INSTRUMENT_ID = @p1", positionDate, instrumentID);
        }
    }
}
