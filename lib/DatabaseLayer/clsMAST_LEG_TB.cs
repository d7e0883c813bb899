/*
 * Maps MAST_LEG, which links each LEG_ID to its INSTRUMENT_ID with a leg type and a pay-or-receive
 * direction, and names both codes in enums.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_LEG.</summary>
    public class clsMAST_LEG_TB : clsTB_Base<clsMAST_LEG_TB>
    {
        public string LEG_ID { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int LEG_TYP { get { return Get<int>(); } set { Set(value); } }
        public int PAY_RECEIVE { get { return Get<int>(); } set { Set(value); } }

        /// <summary>
        /// Value 3 means FUTURES here but Buyer in clsMAST_SWAP_TB.LEG_TYP_Type, so the two enums
        /// do not convert into each other by number.
        /// </summary>
        public enum LEG_TYP_Type
        {
            FIXED = 0,
            FLOATING = 1,
            ETC = 2,
            FUTURES = 3,
        }

        /// <summary>PAY_RECEIVE of a leg.</summary>
        public enum PAY_RECEICE_Type
        {
            PAY = -1,
            RECEIVE = 1,
        }
    }
}
