/*
 * Maps MAST_CF_VANILLA_FLOATING, which holds one floating coupon per row, keyed by LEG_ID and SEQ,
 * with its dates, fixing index, GREARING, SPREAD and the fixing once known. DeleteInst clears a
 * whole leg, while UpdateFixing writes back only the fixing of a single coupon.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_CF_VANILLA_FLOATING.</summary>
    public class clsMAST_CF_VANILLA_FLOATING_TB : clsTB_Base<clsMAST_CF_VANILLA_FLOATING_TB>
    {
        public string LEG_ID { get { return Get<string>(); } set { Set(value); } }
        public int LEG_TYP { get { return Get<int>(); } set { Set(value); } }
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
        public int PAY_RECEIVE { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public string CALC_START_DT { get { return Get<string>(); } set { Set(value); } }
        public string CALC_END_DT { get { return Get<string>(); } set { Set(value); } }
        public string PAYMENT_DT { get { return Get<string>(); } set { Set(value); } }
        public string CASHFLOW_DT { get { return Get<string>(); } set { Set(value); } }
        public string FIXING_DT { get { return Get<string>(); } set { Set(value); } }
        public string FIXING_INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public double GREARING { get { return Get<double>(); } set { Set(value); } }
        public double SPREAD { get { return Get<double>(); } set { Set(value); } }
        public double FIXED_FIXING { get { return Get<double>(); } set { Set(value); } }
        public int FIXED_FIXING_CALCLATED { get { return Get<int>(); } set { Set(value); } }
        public int FIXING_CALCLATION_TYP { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Deletes every coupon of the leg.</summary>
        public int DeleteInst(string legID)
        {
            // Takes the leg id as an argument and ignores this object's LEG_ID. There is no SEQ
            // condition, so a leg with coupons SEQ 1 to 8 loses all eight.
            return execute("DELETE FROM " + TableName_ + " WHERE LEG_ID = @p0", legID);
        }

        /// <summary>Writes the fixing of this coupon (LEG_ID + SEQ).</summary>
        public int UpdateFixing()
        {
            // LEG_ID and SEQ must be set on this object because they select the row. Only
            // FIXED_FIXING, FIXED_FIXING_CALCLATED and FIXING_CALCLATION_TYP are named for
            // writing; the coupon's dates, notional and index are not in that list.
            return update_by(new[] { "LEG_ID", "SEQ" }, new[] { "FIXED_FIXING", "FIXED_FIXING_CALCLATED", "FIXING_CALCLATION_TYP" });
        }
    }
}
