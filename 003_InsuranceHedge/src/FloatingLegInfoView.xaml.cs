/*
 * Keeps a floating leg's terms in LegDAO_ and its coupons in the inherited FP_CashFlowList_. The
 * coupons come either from storage (loadLegInfo, which matches coupon rows whose LEG_ID equals the
 * instrument id) or from a generated schedule (buildFromLegInfo). legBooking then writes the leg
 * record before its coupons. Both loadLegInfo and buildFromLegInfo clear the list first, so each
 * call replaces any coupons already held.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public class FloatingLegInfo : LegInfo
    {

        public FloatingLegInfo()
        {
            LegDAO_ = new clsMAST_LEGINFO_VANILLA_FLOATING_TB();
        }

        public clsMAST_LEGINFO_VANILLA_FLOATING_TB LegDAO_
        {
            get; set;
        }

        public override void loadLegInfo(string inst_id)
        {
            LegDAO_.INSTRUMENT_ID = inst_id;
            // A zero return from SelectOwn means no leg row was found. The throw comes before the
            // clear, so the previously held coupons survive.
            if (LegDAO_.SelectOwn() == 0) { throw new Exception("data does not exist"); }

            FP_CashFlowList_.Clear();

            clsMAST_CF_VANILLA_FLOATING_TB cfDB = new clsMAST_CF_VANILLA_FLOATING_TB();
            cfDB.LEG_ID = inst_id;
            DataTable dt = cfDB.Select();
            // Select() with no filter returns every row of the table, so each stored coupon of the
            // leg becomes one FP_FloatingRateCoupon.
            foreach (DataRow dr in dt.Select())
            {
                FP_FloatingRateCoupon fpFloatingCoupon = new FP_FloatingRateCoupon();
                fpFloatingCoupon.DAO_ = clsMAST_CF_VANILLA_FLOATING_TB.Create(dr);
                FP_CashFlowList_.Add(fpFloatingCoupon);
            }
        }
        /// <summary>
        /// Appends the leg's fixing index code to the caller's list without checking it for
        /// duplicates.
        /// </summary>
        public void underlyingList(List<string> unders)
        {
            unders.Add(LegDAO_.FIXING_INDEX_CD);

        }

        public override void legBooking(DateTime bookingDate, string book_cd)
        {

            // The leg row is inserted first and must succeed. The insert results of the coupons
            // are not checked.
            if (!LegDAO_.Insert())
            {
                throw new Exception("floatingLegInfo insert fail , instrument_id : " + LegDAO_.INSTRUMENT_ID);
            }

            foreach (FP_CashFlow cashFlow in FP_CashFlowList_)
            {
                cashFlow.insert();
            }
        }

        public override void buildFromLegInfo(DateTime referenceDate, int payRec)
        {
            // The multiplier is used as a count of months for every period.
            int tenorD = ConvertingTool.TenorMuliplier(LegDAO_.LEG_TENOR);

            FP_CashFlowList_.Clear();

            DateTime baseStartDate = ConvertingTool.ToDateTime(LegDAO_.EFFECTIVE_DT);
            DateTime endDate = ConvertingTool.ToDateTime(LegDAO_.MATURITY_DT);


            DateTime baseEndDate = baseStartDate.AddMonths(tenorD);


            CalendarManager cm = new CalendarManager(referenceDate);

            // Periods are added only while they end on or before maturity. For example, effective
            // 15 Jan, maturity 15 Jan a year later and a 3-month tenor give four coupons, and an
            // incomplete tail period is dropped.
            while (baseEndDate <= endDate)
            {
                FP_FloatingRateCoupon coupon = new FP_FloatingRateCoupon();
                coupon.DAO_ = new clsMAST_CF_VANILLA_FLOATING_TB();

                coupon.DAO_.LEG_ID = LegDAO_.INSTRUMENT_ID;
                coupon.DAO_.LEG_TYP = (int)clsMAST_SWAP_TB.LEG_TYP_Type.Buyer; // reference  Typ buyer , other seller (*not support swaptoin)
                // Coupons are numbered from 1 in schedule order, as their results are stored.
                coupon.DAO_.SEQ = FP_CashFlowList_.Count + 1;
                coupon.DAO_.NOTIONAL = LegDAO_.NOTIONAL;
                coupon.DAO_.PAY_RECEIVE = payRec;
                coupon.DAO_.CALC_START_DT = baseStartDate.ToString("yyyyMMdd");
                coupon.DAO_.CALC_END_DT = baseEndDate.ToString("yyyyMMdd");
                // Only the payment and fixing dates go through the calendar adjustment. The
                // calculation and cash flow dates stay unadjusted.
                coupon.DAO_.PAYMENT_DT = cm.adjust(baseEndDate).ToString("yyyyMMdd");
                coupon.DAO_.CASHFLOW_DT = baseEndDate.ToString("yyyyMMdd");
                coupon.DAO_.FIXING_DT = cm.adjust(baseStartDate).ToString("yyyyMMdd");
                coupon.DAO_.FIXING_INDEX_CD = LegDAO_.FIXING_INDEX_CD;
                coupon.DAO_.GREARING = LegDAO_.GREARING;
                coupon.DAO_.SPREAD = LegDAO_.SPREAD;
                // The coupon starts with no fixing, marked by the zero rate and a zero calculated
                // flag.
                coupon.DAO_.FIXED_FIXING = 0.0;
                coupon.DAO_.FIXED_FIXING_CALCLATED = 0;

                FP_CashFlowList_.Add(coupon);

                // Each date rolls from the previous start, so month-end clipping carries forward:
                // 31 Jan becomes 30 Apr and then 30 Jul.
                baseStartDate = baseStartDate.AddMonths(tenorD);
                baseEndDate = baseStartDate.AddMonths(tenorD);

            }


        }





    }
}
