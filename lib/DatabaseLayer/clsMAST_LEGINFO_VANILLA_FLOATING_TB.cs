/*
 * Maps MAST_LEGINFO_VANILLA_FLOATING, the floating-leg terms of an instrument: notional, currency,
 * dates, LEG_TENOR, the fixing index code with its GREARING and SPREAD, CAP and FLOOR values, and
 * an INARREAR code. MAST_CF_VANILLA_FLOATING repeats FIXING_INDEX_CD, GREARING and SPREAD on each
 * of its coupon rows.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_LEGINFO_VANILLA_FLOATING.</summary>
    public class clsMAST_LEGINFO_VANILLA_FLOATING_TB : clsTB_Base<clsMAST_LEGINFO_VANILLA_FLOATING_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int LEG_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        public string LEG_TENOR { get { return Get<string>(); } set { Set(value); } }
        public string FIXING_INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public double GREARING { get { return Get<double>(); } set { Set(value); } }
        public double SPREAD { get { return Get<double>(); } set { Set(value); } }
        public double CAP { get { return Get<double>(); } set { Set(value); } }
        public double FLOOR { get { return Get<double>(); } set { Set(value); } }
        /// <summary>
        /// INARREAR is stored as an int, not a bool.
        /// </summary>
        public int INARREAR { get { return Get<int>(); } set { Set(value); } }
    }
}
