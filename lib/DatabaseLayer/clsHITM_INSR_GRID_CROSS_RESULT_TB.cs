/*
 * Maps one row of HITM_INSR_GRID_CROSS_RESULT: a VALUE keyed by calculation date, grid and policy
 * for a pair of underlyings, each with its own shift. Every property reads and writes through the
 * base class's Get and Set.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_INSR_GRID_CROSS_RESULT.</summary>
    public class clsHITM_INSR_GRID_CROSS_RESULT_TB : clsTB_Base<clsHITM_INSR_GRID_CROSS_RESULT_TB>
    {
        public string CALC_DT { get { return Get<string>(); } set { Set(value); } }
        public string GRID_ID { get { return Get<string>(); } set { Set(value); } }
        public string POLICY_ID { get { return Get<string>(); } set { Set(value); } }
        public string UNDERLYING_ID1 { get { return Get<string>(); } set { Set(value); } }
        public string UNDERLYING_ID2 { get { return Get<string>(); } set { Set(value); } }
        public double SHIFT1 { get { return Get<double>(); } set { Set(value); } }
        public double SHIFT2 { get { return Get<double>(); } set { Set(value); } }
        public double VALUE { get { return Get<double>(); } set { Set(value); } }
    }
}
