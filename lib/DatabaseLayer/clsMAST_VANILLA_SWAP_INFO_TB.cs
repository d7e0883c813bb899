/*
 * Maps MAST_VANILLA_SWAP_INFO, whose properties match those of clsMAST_SWAP_TB one for one:
 * notional, currency, dates, tenors as text, PAY_REC, and BDC and DC codes for the fixed and
 * floating legs. It has no queries or enums.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_VANILLA_SWAP_INFO.</summary>
    public class clsMAST_VANILLA_SWAP_INFO_TB : clsTB_Base<clsMAST_VANILLA_SWAP_INFO_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        public string COUPON_TENOR { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_TENOR { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// PAY_REC is a bare int. clsMAST_LEG_TB.PAY_RECEICE_Type names -1 and 1 for PAY_RECEIVE,
        /// but nothing here ties this column to that enum.
        /// </summary>
        public int PAY_REC { get { return Get<int>(); } set { Set(value); } }
        public int FIXED_LEG_BDC { get { return Get<int>(); } set { Set(value); } }
        public int FIXED_LEG_DC { get { return Get<int>(); } set { Set(value); } }
        public int FLOATING_LEG_BDC { get { return Get<int>(); } set { Set(value); } }
        public int FLOATING_LEG_DC { get { return Get<int>(); } set { Set(value); } }
    }
}
