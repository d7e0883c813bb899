/*
 * Maps MAST_CF_SIMPLE, which holds one coupon per row, identified by LEG_ID and SEQ, carrying a
 * stated AMOUNT instead of a rate alongside its notional and dates. DeleteID removes only the
 * coupon whose keys are set on this object, and the leg's other coupons stay.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_CF_SIMPLE.</summary>
    public class clsMAST_CF_SIMPLE_TB : clsTB_Base<clsMAST_CF_SIMPLE_TB>
    {
        public string LEG_ID { get { return Get<string>(); } set { Set(value); } }
        public int LEG_TYP { get { return Get<int>(); } set { Set(value); } }
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
        public int PAY_RECEIVE { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public double AMOUNT { get { return Get<double>(); } set { Set(value); } }
        public string CALC_START_DT { get { return Get<string>(); } set { Set(value); } }
        public string CALC_END_DT { get { return Get<string>(); } set { Set(value); } }
        public string CASHFLOW_DT { get { return Get<string>(); } set { Set(value); } }
        public string PAYMENT_DT { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Deletes this coupon (LEG_ID + SEQ).</summary>
        public int DeleteID()
        {
            // Both keys come from this object's fields, not from arguments. With LEG_ID L1 and SEQ
            // 2, only row 2 of leg L1 goes.
            return execute("DELETE FROM " + TableName_ + " WHERE LEG_ID = @p0 AND SEQ = @p1", LEG_ID, SEQ);
        }
    }
}
