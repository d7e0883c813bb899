/*
 * Maps RESULTS_CALC_LIST, where each row holds one named numeric result for an instrument on a
 * reference date. An instrument with three results takes three rows, one per RESULT_NM.
 * CALCULATE_TYP is a bare int.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table RESULTS_CALC_LIST.</summary>
    public class clsRESULTS_CALC_LIST_TB : clsTB_Base<clsRESULTS_CALC_LIST_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string RESULT_NM { get { return Get<string>(); } set { Set(value); } }
        public double RESULT_VALUE { get { return Get<double>(); } set { Set(value); } }
        public int CALCULATE_TYP { get { return Get<int>(); } set { Set(value); } }
    }
}
