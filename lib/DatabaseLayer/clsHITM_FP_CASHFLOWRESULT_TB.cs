/*
 * Row of table HITM_FP_CASHFLOWRESULT with two deletes by INSTRUMENT_ID, one over all dates and
 * one for a single CALC_DT. Both take their keys as arguments, so the row's own properties need
 * not be set before calling them.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_FP_CASHFLOWRESULT.</summary>
    public class clsHITM_FP_CASHFLOWRESULT_TB : clsTB_Base<clsHITM_FP_CASHFLOWRESULT_TB>
    {
        /// <summary>
        /// FP_CASHFLOW_RESULT_ID is a plain text column; no method here selects or deletes by it.
        /// </summary>
        public string FP_CASHFLOW_RESULT_ID { get { return Get<string>(); } set { Set(value); } }
        public string CALC_DT { get { return Get<string>(); } set { Set(value); } }
        public string CASHFLOW_DT { get { return Get<string>(); } set { Set(value); } }
        public int CASHFLOW_TYP { get { return Get<int>(); } set { Set(value); } }
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public int PAY_REC { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public double CASHFLOW { get { return Get<double>(); } set { Set(value); } }
        public double DISCOUNT_FACTOR { get { return Get<double>(); } set { Set(value); } }
        public string CALCULATED_TIME { get { return Get<string>(); } set { Set(value); } }
        public int CALCULATE_TYP { get { return Get<int>(); } set { Set(value); } }
        public string DAYCOUNTER { get { return Get<string>(); } set { Set(value); } }
        public double YEARFRAC { get { return Get<double>(); } set { Set(value); } }
        public double ACCRUAL { get { return Get<double>(); } set { Set(value); } }
        public double RATE { get { return Get<double>(); } set { Set(value); } }

        /// <summary>
        /// Removes the instrument's rows for every CALC_DT; use DeleteInstDate to keep the other
        /// dates.
        /// </summary>
        public int DeleteInst(string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", instrumentID);
        }

        public int DeleteInstDate(string calcDate, string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE CALC_DT = @p0 AND INSTRUMENT_ID = @p1", calcDate, instrumentID);
        }
    }
}
