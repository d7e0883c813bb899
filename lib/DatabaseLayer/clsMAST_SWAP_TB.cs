/*
 * Maps MAST_SWAP, the terms of a swap: notional, currency, dates, COUPON_TENOR and MATURITY_TENOR
 * as text, PAY_REC, and an int BDC and DC code for each leg. Its columns match those of
 * MAST_VANILLA_SWAP_INFO. No property here is typed with its LEG_TYP_Type enum.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_SWAP.</summary>
    public class clsMAST_SWAP_TB : clsTB_Base<clsMAST_SWAP_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        public string COUPON_TENOR { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_TENOR { get { return Get<string>(); } set { Set(value); } }
        public int PAY_REC { get { return Get<int>(); } set { Set(value); } }
        public int FIXED_LEG_BDC { get { return Get<int>(); } set { Set(value); } }
        public int FIXED_LEG_DC { get { return Get<int>(); } set { Set(value); } }
        public int FLOATING_LEG_BDC { get { return Get<int>(); } set { Set(value); } }
        public int FLOATING_LEG_DC { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Kind of leg (LEG_TYP; a fixed coupon is written with 0); Buyer marks the reference (buyer) side.</summary>
        public enum LEG_TYP_Type
        {
            FIXED = 0,
            FLOATING = 1,
            ETC = 2,
            /// <summary>
            /// Buyer takes 3, the value that clsMAST_LEG_TB.LEG_TYP_Type gives to FUTURES.
            /// </summary>
            Buyer = 3,
        }
    }
}
