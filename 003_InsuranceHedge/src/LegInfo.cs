/*
 * Models one swap leg as a header record plus a list of cash flows. `FixedLegInfo` can load both
 * from storage by instrument id, or generate coupons from the header's dates and tenor.
 * `legBooking` then inserts the header followed by each cash flow. The cash-flow list starts empty
 * and is replaced, never merged, by each load or build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLayer;

namespace InsuranceHedge
{
    public abstract class LegInfo
    {
        public abstract void loadLegInfo(string inst_id);
        public abstract void legBooking(DateTime bookingDate, string book_cd);
        public abstract void buildFromLegInfo(DateTime referenceDate,int payRec);

        public LegInfo() { FP_CashFlowList_ = new List<FP_CashFlow>(); }

        public List<FP_CashFlow> FP_CashFlowList_ { get; set; }
    }

    public class FixedLegInfo : LegInfo
    {
        public FixedLegInfo() { LegDAO_ = new clsMAST_LEGINFO_FIXED_TB(); }
        public clsMAST_LEGINFO_FIXED_TB LegDAO_ { get; set; }
                       
        public override void loadLegInfo(string inst_id)
        {
            LegDAO_.INSTRUMENT_ID = inst_id;
            // Throws before touching the list, so a failed load leaves the previous cash flows in
            // place.
            if ( LegDAO_.SelectOwn() == 0 ) { throw new Exception("data not exist"); }
                        
            FP_CashFlowList_.Clear();

            clsMAST_CF_FIXED_TB dcf = new clsMAST_CF_FIXED_TB();
            // Cash-flow rows are looked up with the leg's instrument id as their leg id, matching
            // how `buildFromLegInfo` stamps them.
            dcf.LEG_ID = inst_id;
            var rows = dcf.Select();
            FP_FixedRateCoupon new_cf;
            foreach (System.Data.DataRow dr in rows.Select())
            {
                new_cf = new FP_FixedRateCoupon();
                new_cf.DAO_ = clsMAST_CF_FIXED_TB.Create(dr);
                FP_CashFlowList_.Add(new_cf);
            }
        }

        public override void legBooking(DateTime bookingDate, string book_cd)
        {
            // The header is inserted first, then each cash flow in list order. A failed header
            // insert throws before any cash flow is written.
            if (!this.LegDAO_.Insert())
            {
                throw new Exception("fixedLegInfo insert fail , instrument_id : " + this.LegDAO_.INSTRUMENT_ID);
            }

            foreach (var eachRow in FP_CashFlowList_)
            {
                eachRow.insert();
            }
        }

        /// <summary>
        /// Emits one coupon per whole tenor period that ends on or before maturity. For example,
        /// effective 20200115, maturity 20210115 and a 3-month tenor give four coupons, ending in
        /// April, July, October and January. A final period that would run past maturity is not
        /// generated.
        /// </summary>
        public override void buildFromLegInfo(DateTime referenceDate,int payRec)
        {
            int tenor_in_months = ConvertingTool.TenorMuliplier(this.LegDAO_.LEG_TENOR);

            FP_CashFlowList_.Clear();

            DateTime pivot_start = ConvertingTool.ToDateTime(this.LegDAO_.EFFECTIVE_DT);
            DateTime pivot_end = ConvertingTool.ToDateTime(this.LegDAO_.MATURITY_DT);
            DateTime next_end = pivot_start.AddMonths(tenor_in_months);
            DatabaseLayer.CalendarManager cal_mgr = new DatabaseLayer.CalendarManager(referenceDate, DatabaseLayer.clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.SOUTH_KOREA);

            while (next_end <= pivot_end)
            {
                FP_FixedRateCoupon unit_cashflow = new FP_FixedRateCoupon();
                unit_cashflow.DAO_ = new clsMAST_CF_FIXED_TB();
                unit_cashflow.DAO_.LEG_ID = this.LegDAO_.INSTRUMENT_ID;
                unit_cashflow.DAO_.LEG_TYP = 0;
                // Coupons are numbered from 1 in schedule order, as their results are stored.
                unit_cashflow.DAO_.SEQ = FP_CashFlowList_.Count + 1;
                unit_cashflow.DAO_.PAY_RECEIVE = payRec;
                unit_cashflow.DAO_.NOTIONAL = this.LegDAO_.NOTIONAL;
                unit_cashflow.DAO_.CALC_START_DT = pivot_start.ToString("yyyyMMdd");
                unit_cashflow.DAO_.CALC_END_DT = next_end.ToString("yyyyMMdd");
                // Only the payment date is moved by the South Korean calendar, while the accrual
                // end stays unadjusted.
                unit_cashflow.DAO_.PAYMENT_DT = cal_mgr.adjust(next_end).ToString("yyyyMMdd");
                unit_cashflow.DAO_.CASHFLOW_DT = unit_cashflow.DAO_.PAYMENT_DT;
                unit_cashflow.DAO_.FIXED_RATE = this.LegDAO_.FIXED_RATE;

                FP_CashFlowList_.Add(unit_cashflow);

                pivot_start = pivot_start.AddMonths(tenor_in_months);
                next_end = pivot_start.AddMonths(tenor_in_months);
            }
        }
    }
}
