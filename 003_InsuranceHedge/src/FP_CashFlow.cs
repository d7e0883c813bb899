/*
 * Models the payment legs of swaps as cash-flow objects backed by master-table rows, and turns
 * them into QLNet coupons. FP_CashFlow exposes each row's dates, notional, side and sequence
 * through properties that call the abstract methods each subclass implements against its DAO_. A
 * flow is built into a QLNet coupon with build_ql_cf, and its results are written with cf_insert
 * or build_emptyCashFlow and read back with setCalcResult. FP_CashFlowManager loads every fixed
 * and vanilla floating row into one list and can run fixing for all of them. A floating coupon
 * stores its fixing back into its own row once the fixing date has passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DatabaseLayer;
using QLNet;


namespace InsuranceHedge
{
    /// <summary>
    /// Each subclass holds one DAO_ row and supplies its values through the abstract methods, so
    /// the read-only properties reflect the row as it is when they are read.
    /// </summary>
    public abstract class FP_CashFlow
    {
        ///// common input /////
        public clsMAST_SWAP_TB.LEG_TYP_Type LEG_TYP_Type_ { get; protected set; }
        /// <summary>
        /// These getters call the overrides on every read; in both subclasses the dates are parsed
        /// from the row's stored strings each time.
        /// </summary>
        public string Type_ { get { return cfType(); } }
        public double Notional_ { get { return notional(); } }
        public DateTime CalculationStartDate_ { get { return calculationStartDate(); } }
        public DateTime CalculationEndDate_ { get { return calculationEndDate(); } }
        public DateTime PaymentDate_ { get { return cfDate(); } }
        public int PayRec_ { get { return payRec(); } }
        public int Seq_ { get { return seq(); } }

        public string Description_ { get { return payoffDescription(); } }

        //////////////// calculate result /////////////////// 
        public string DayCounter_ { get; set; }     // mapping with index but string....;
        /// <summary>
        /// Filled by setCalcResult from a stored result row or by the caller after pricing;
        /// cf_insert writes DiscountFactor_ and CashFlowAmount_ as they stand.
        /// </summary>
        public double YearFrac_ { get; set; }
        public double Accrual_ { get; set; }
        public double Rate_ { get; set; }
        public double DiscountFactor_ { get; set; }
        public double CashFlowAmount_ { get; set; }
        /// <summary>
        /// hasOccurred goes through this method, so a subclass that overrides it changes which date
        /// counts as paid.
        /// </summary>
        public virtual DateTime date() { return PaymentDate_; }

        /// <summary>
        /// A flow paying on refDate itself counts as occurred: with a payment date of the 10th,
        /// refDate the 10th returns true and the 9th returns false.
        /// </summary>
        public bool hasOccurred(DateTime refDate)
        {
            DateTime paymentDate = date();

            if (refDate < paymentDate) return false;
            return true;
        }

        /// <summary>
        /// Writes a result row for this flow with cash flow and discount factor both zero.
        /// </summary>
        public void build_emptyCashFlow(DateTime refDate, string inst_id, int inst_typ, int pay_rec, int seq)
        {
            clsHITM_FP_CASHFLOWRESULT_TB fcr = new clsHITM_FP_CASHFLOWRESULT_TB();
            // The result ID is built from the instrument, the date as yyyyMMdd, the side and the
            // sequence, the same inputs cf_insert uses.
            fcr.FP_CASHFLOW_RESULT_ID = IDGenerator.getNewCashResultID(inst_id, refDate.ToString("yyyyMMdd"), pay_rec, seq);
            fcr.NOTIONAL = Notional_;
            fcr.CALC_DT = refDate.ToString("yyyyMMdd");
            fcr.CASHFLOW_DT = PaymentDate_.ToString("yyyyMMdd");
            fcr.CASHFLOW_TYP = (int)LEG_TYP_Type_;
            fcr.SEQ = seq;
            fcr.INSTRUMENT_ID = inst_id;
            fcr.INSTRUMENT_TYP = inst_typ;
            fcr.PAY_REC = pay_rec;
            fcr.CASHFLOW = 0.0;
            fcr.DISCOUNT_FACTOR = 0.0;
            fcr.CALCULATED_TIME = "999999";    
            fcr.Insert();
          
        }

        public void cf_insert(DateTime calcDate, int seq, string inst_id, int inst_typ, int pay_rec)
        {
            clsHITM_FP_CASHFLOWRESULT_TB fcr = new clsHITM_FP_CASHFLOWRESULT_TB();
            fcr.FP_CASHFLOW_RESULT_ID = IDGenerator.getNewCashResultID(inst_id, calcDate.ToString("yyyyMMdd"), pay_rec, seq);
            fcr.NOTIONAL = Notional_;
            fcr.CALC_DT =calcDate.ToString("yyyyMMdd");
            fcr.CASHFLOW_DT = PaymentDate_.ToString("yyyyMMdd");
            fcr.CASHFLOW_TYP = (int)LEG_TYP_Type_;
            fcr.SEQ = seq;
            fcr.INSTRUMENT_ID = inst_id;
            fcr.INSTRUMENT_TYP = inst_typ;
            fcr.PAY_REC = pay_rec;
            // Math.Round with no digits rounds to a whole amount, halves to even: 1234.5 becomes
            // 1234 and 1235.5 becomes 1236.
            fcr.CASHFLOW = Math.Round(CashFlowAmount_);
            fcr.DISCOUNT_FACTOR = DiscountFactor_;
            fcr.CALCULATED_TIME = "999999";    // booking BATCH
            // Its caller, the vanilla swap's calculate, stores its results as fixed accrual.
            fcr.CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FIXED_ACCRUAL;
            fcr.Insert();
        }

        /// <summary>
        /// Reads back the one result row for this flow's Seq_ and PayRec_ on the given date,
        /// instrument and calculation type, and copies its day counter, year fraction, accrual,
        /// rate, discount factor and cash flow into the result properties.
        /// </summary>
        public virtual void setCalcResult(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
            clsHITM_FP_CASHFLOWRESULT_TB fc_r = new clsHITM_FP_CASHFLOWRESULT_TB();
            fc_r.CALC_DT = calcDate.ToString("yyyyMMdd");
            fc_r.INSTRUMENT_ID = instrumentid;
            fc_r.SEQ = Seq_;
            fc_r.PAY_REC = PayRec_;
            fc_r.CALCULATE_TYP = (int)calcType;

            fc_r.SelectOwn();

            int selectCnt = fc_r.SelectOwn();
            // Zero rows and duplicate rows both throw, so each key must have exactly one stored
            // result before loading.
            if (selectCnt != 1)
            {
                throw new Exception("too many or empty cashFlow result - " + selectCnt + " " + calcDate.ToString("yyyyMMdd") + " " + instrumentid);
            }

            DayCounter_ = fc_r.DAYCOUNTER;
            YearFrac_ = fc_r.YEARFRAC;
            Accrual_ = fc_r.ACCRUAL;
            Rate_ = fc_r.RATE;
            DiscountFactor_ = fc_r.DISCOUNT_FACTOR;
            CashFlowAmount_ = fc_r.CASHFLOW;
        }



        /// <summary>
        /// Subclasses map these onto their own DAO_ columns; the properties above depend on them.
        /// </summary>
        public abstract string cfType();
        public abstract double notional();
        public abstract DateTime calculationStartDate();
        public abstract DateTime calculationEndDate();
        public abstract DateTime cfDate();
        public abstract int payRec();
        public abstract int seq();
        public abstract string payoffDescription();
        public abstract bool insert();
        public abstract CashFlow build_ql_cf(FP_Parameter fp_parameter);
        public abstract void deleteCashFlow();
        public abstract void fixing_calulate(DateTime refDate) ;
    }

    /// <summary>
    /// Keeps one in-memory list of cash flows of both kinds, filled from the fixed and vanilla
    /// floating master tables.
    /// </summary>
    public class FP_CashFlowManager
    {
        public List<FP_CashFlow> FP_CashFlowList_ { get; set; }

        //////////////// load cashFlows ////////////////
        public FP_CashFlowManager()
        {
            FP_CashFlowList_ = new List<FP_CashFlow>();
        }

        /// <summary>
        /// Only empties the list; makeCashFlow appends without clearing, so this must run first to
        /// avoid loading each row twice.
        /// </summary>
        public void loadCashFlow()
        {
            FP_CashFlowList_.Clear();
        }

        /// <summary>
        /// Fixed coupons are added before floating ones, so list order follows that grouping rather
        /// than payment date.
        /// </summary>
        public void makeCashFlow()
        {
            load_fp_fixed();
            load_fp_vanillaFloating();
        }

        /// <summary>
        /// Fixed coupons do nothing here; each floating coupon looks up and stores its fixing when
        /// its fixing date is on or before refDate.
        /// </summary>
        public void calculate_fixing(DateTime refDate)
        {
            foreach (FP_CashFlow fp in FP_CashFlowList_)
            {
                fp.fixing_calulate(refDate);
            }
        }


        private void load_fp_fixed()
        {
            clsMAST_CF_FIXED_TB fixTb = new clsMAST_CF_FIXED_TB();
            DataTable dt_fixed = fixTb.Select();

            // DataTable.Select() with no filter returns every row of the table, and each row
            // becomes one coupon.
            foreach (DataRow dr_fixed in dt_fixed.Select())
            {
                FP_FixedRateCoupon fp_fixed = new FP_FixedRateCoupon();
                fp_fixed.DAO_ = clsMAST_CF_FIXED_TB.Create(dr_fixed);
                FP_CashFlowList_.Add(fp_fixed);
            }
        }

        private void load_fp_vanillaFloating()
        {
            clsMAST_CF_VANILLA_FLOATING_TB vanillaTb = new clsMAST_CF_VANILLA_FLOATING_TB();
            DataTable dt_floating = vanillaTb.Select();

            foreach (DataRow dr_floating in dt_floating.Select())
            {
                FP_FloatingRateCoupon fp_floating = new FP_FloatingRateCoupon();
                fp_floating.DAO_ = clsMAST_CF_VANILLA_FLOATING_TB.Create(dr_floating);
                FP_CashFlowList_.Add(fp_floating);
            }
        }
    }

    public class FP_FixedRateCoupon : FP_CashFlow
    {
        public clsMAST_CF_FIXED_TB DAO_;

        public FP_FixedRateCoupon()
        {
            LEG_TYP_Type_ = clsMAST_SWAP_TB.LEG_TYP_Type.FIXED;
        }

        override public bool insert()
        {
            return DAO_.Insert();
        }

        /// <summary>
        /// Wraps the row as a QLNet fixed coupon with simple annual interest on Actual/365 Fixed,
        /// whatever day count the row holds: notional 1,000,000 at 0.03 over 182 days pays
        /// 1,000,000 × 0.03 × 182/365 ≈ 14,958.90.
        /// </summary>
        override public CashFlow build_ql_cf(FP_Parameter fp_parameter)
        {
            double notional = DAO_.NOTIONAL;
            Date paymentDate = PaymentDate_;
            double rate = DAO_.FIXED_RATE;


            DayCounter dc = new Actual365Fixed();
            Date startDate = CalculationStartDate_;
            Date endtDate = CalculationEndDate_;

            // The three trailing nulls leave the reference period and ex-coupon date unset.
            CashFlow cf = new FixedRateCoupon(paymentDate, notional, rate, dc, startDate, endtDate, null, null, null);

            return cf;
        }

        override public void deleteCashFlow()
        {
            DAO_.DeleteID();
        }

        /// <summary>
        /// A fixed coupon has no index fixing.
        /// </summary>
        public override void fixing_calulate(DateTime refDate)
        {
            return ;
        }

        public override string cfType()
        {
            return "FixedRate";
        }

        public override double notional()
        {
            return DAO_.NOTIONAL;
        }

        public override DateTime calculationStartDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CALC_START_DT);
        }

        public override DateTime calculationEndDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CALC_END_DT);
        }

        public override DateTime cfDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CASHFLOW_DT);
        }

        public override string payoffDescription()
        {
            return "fixedRate : " + DAO_.FIXED_RATE;
        }

        public override int payRec()
        {
            return DAO_.PAY_RECEIVE;
        }

        public override int seq()
        {
            return DAO_.SEQ;
        }
    }

    public class FP_FloatingRateCoupon : FP_CashFlow
    {

        public clsMAST_CF_VANILLA_FLOATING_TB DAO_;

        public FP_FloatingRateCoupon()
        {
            LEG_TYP_Type_ = clsMAST_SWAP_TB.LEG_TYP_Type.FLOATING;
        }

        override public bool insert()
        {
            return DAO_.Insert();
        }

        /// <summary>
        /// Chooses the coupon rate by comparing the calculation date with the fixing date: on or
        /// after it the stored fixing is used, before it the rate is projected from the index
        /// curve.
        /// </summary>
        override public CashFlow build_ql_cf(FP_Parameter fp_parameter)
        {
            double notional = DAO_.NOTIONAL;
            Date paymentDate = PaymentDate_;

            string indexid = DAO_.FIXING_INDEX_CD;

            DayCounter dc = new Actual365Fixed();
            YieldTermStructure curve = fp_parameter.getYieldCurve(indexid);
            Date startDate = CalculationStartDate_;
            Date endtDate = CalculationEndDate_;

            double forwardRate = 0.0;

            DateTime fixingDate = ConvertingTool.ToDateTime(DAO_.FIXING_DT);
            if (fp_parameter.CalcDate_ >= fixingDate)
            {   // has historical fixing rate   // FIXING 
                // Zero means no fixing is stored yet; fixing_calulate loads it from market data
                // and persists it, and throws if that index has no value on the fixing date.
                if (DAO_.FIXED_FIXING_CALCLATED == 0)
                {
                    fixing_calulate(fp_parameter.CalcDate_);
                }
                forwardRate = DAO_.FIXED_FIXING;
            }
            else
            {   // no fixing rate  ///  projection
                // Forward rate between the accrual dates, annually compounded on Actual/365 Fixed;
                // a projected 0.025 with gearing 1 and spread 0.001 gives a coupon rate of 0.026.
                forwardRate = curve.forwardRate(startDate, endtDate, dc, Compounding.Compounded, Frequency.Annual, false).rate();
            }

            // The coupon rate, gearing times the projected or fixed rate plus spread, is wrapped as
            // a fixed-rate coupon, so the rate is frozen into the QLNet cash flow when built; a
            // curve change needs a rebuild.
            CashFlow cf = new FixedRateCoupon(paymentDate, notional, DAO_.GREARING * forwardRate + DAO_.SPREAD, dc, startDate, endtDate, null, null, null);

            return cf;
        }

        override public void deleteCashFlow()
        {
            // Deletes by the row's LEG_ID, unlike the fixed coupon, which deletes by its own ID.
            DAO_.DeleteInst(DAO_.LEG_ID);
        }

        /// <summary>
        /// Before the fixing date nothing changes; from that date on the index's LAST value for the
        /// fixing date is copied into the row and saved with UpdateFixing.
        /// </summary>
        public override void fixing_calulate(DateTime refDate)
        {
            clsHDAT_MARKETDATA_TB market = new clsHDAT_MARKETDATA_TB();
            market.INDEX_CD = DAO_.FIXING_INDEX_CD;
            market.REF_DT = DAO_.FIXING_DT;

            DateTime fixingDate = ConvertingTool.ToDateTime(DAO_.FIXING_DT);

            if (fixingDate <= refDate)
            {
                int selectCnt = market.SelectOwn();
                if (selectCnt == 0) throw new Exception("Index doesn't exit : " + market.REF_DT + " , " + market.INDEX_CD);

                DAO_.FIXED_FIXING = market.LAST;
                // Setting the flag makes later build_ql_cf calls reuse the stored fixing instead
                // of querying market data again.
                DAO_.FIXED_FIXING_CALCLATED = 1;
                DAO_.FIXING_CALCLATION_TYP = 1;
                DAO_.UpdateFixing();
            }
        }

        public override string cfType()
        {
            return "FloatingRate";
        }

        public override double notional()
        {
            return DAO_.NOTIONAL;
        }

        public override DateTime calculationStartDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CALC_START_DT);
        }

        public override DateTime calculationEndDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CALC_END_DT);
        }

        public override DateTime cfDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CASHFLOW_DT);
        }

        public override string payoffDescription()
        {
            return "rate : " + DAO_.GREARING + " * " + DAO_.FIXING_INDEX_CD + " + " + DAO_.SPREAD;
        }

        public override int payRec()
        {
            return DAO_.PAY_RECEIVE;
        }

        public override int seq()
        {
            return DAO_.SEQ;
        }
    }
}
