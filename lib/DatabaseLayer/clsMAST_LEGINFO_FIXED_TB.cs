/*
 * Maps MAST_LEGINFO_FIXED, the fixed-leg terms of an instrument: LEG_TYP, notional, currency,
 * dates, LEG_TENOR as text and a single FIXED_RATE per row. The class adds no queries of its own.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_LEGINFO_FIXED.</summary>
    public class clsMAST_LEGINFO_FIXED_TB : clsTB_Base<clsMAST_LEGINFO_FIXED_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int LEG_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        public string LEG_TENOR { get { return Get<string>(); } set { Set(value); } }
        public double FIXED_RATE { get { return Get<double>(); } set { Set(value); } }
    }
}
