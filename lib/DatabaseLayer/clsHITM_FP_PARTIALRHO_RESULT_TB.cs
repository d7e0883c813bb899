/*
 * Row of table HITM_FP_PARTIALRHO_RESULT, holding a PARTIAL_RHO value with its date, instrument,
 * curve and tenor. Its two deletes by instrument take their keys as arguments rather than from the
 * row.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_FP_PARTIALRHO_RESULT.</summary>
    public class clsHITM_FP_PARTIALRHO_RESULT_TB : clsTB_Base<clsHITM_FP_PARTIALRHO_RESULT_TB>
    {
        public string CALC_DT { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string CURVE_CD { get { return Get<string>(); } set { Set(value); } }
        public string TENOR { get { return Get<string>(); } set { Set(value); } }
        public double PARTIAL_RHO { get { return Get<double>(); } set { Set(value); } }

        public int DeleteInst(string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", instrumentID);
        }

        /// <summary>
        /// Leaves the instrument's rows on other CALC_DT dates in place, unlike DeleteInst, which
        /// clears all of them.
        /// </summary>
        public int DeleteInstDate(string calcDate, string instrumentID)
        {
            return execute("DELETE FROM " + TableName_ + " WHERE CALC_DT = @p0 AND INSTRUMENT_ID = @p1", calcDate, instrumentID);
        }
    }
}
