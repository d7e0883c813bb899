using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_FP_GREEKRESULT.</summary>
    public class clsHITM_FP_GREEKRESULT_TB : clsTB_Base<clsHITM_FP_GREEKRESULT_TB>
    {
        public string FP_GREEKRESULT_ID { get { return Get<string>(); } set { Set(value); } }
        public string CALC_DT { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
        public string UNDERLYING_ID { get { return Get<string>(); } set { Set(value); } }
        public double UNDERLYING_VALUE { get { return Get<double>(); } set { Set(value); } }
        public double DELTA { get { return Get<double>(); } set { Set(value); } }
        public double GAMMA { get { return Get<double>(); } set { Set(value); } }
        public double VEGA { get { return Get<double>(); } set { Set(value); } }
        public double CALC_PRICE { get { return Get<double>(); } set { Set(value); } }
        public int CALCULATED_FLAG { get { return Get<int>(); } set { Set(value); } }
        public string CALCULATED_TIME { get { return Get<string>(); } set { Set(value); } }
        public int CALCULATE_TYP { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Kind of calculation stored in CALCULATE_TYP (0 = empty row not yet calculated).</summary>
        public enum CALCULATE_TYP_Type
        {
            CALC_NORMAL = 1000,
            DELTA_CALC = 1100,
            FIXED_ACCRUAL = 1200,
            FP_MASTER_3000_NORMAL = 3000,
        }

        /// <summary>FP_MASTER_TYP codes assigned to int columns.</summary>
        public static class FP_MASTER_TYP_Type
        {
            public const int VANILLA_SWAP = 2801;
        }

        /// <summary>
        /// Updates the result row of CALC_DT + INSTRUMENT_ID + UNDERLYING_ID with the other assigned columns.
        /// </summary>
        public int UpdateDateResult()
        {
            return update_by(new[] { "CALC_DT", "INSTRUMENT_ID", "UNDERLYING_ID" }, null);
        }

        /// <summary>Deletes the results of an instrument on CALC_DT.</summary>
        public int DeleteDate(string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE CALC_DT = @p0 AND INSTRUMENT_ID = @p1", CALC_DT, instrumentID);
        }

        /// <summary>Deletes every result of an instrument.</summary>
        public int DeleteInst(string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", instrumentID);
        }

        /// <summary>Deletes the results of an instrument on a date (yyyyMMdd).</summary>
        public int DeleteInstDate(string calcDate, string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE CALC_DT = @p0 AND INSTRUMENT_ID = @p1", calcDate, instrumentID);
        }
    }
}
