/*
 * Wraps a stored fixed-amount cash flow record so it can be saved, deleted, described and turned
 * into a QLNet SimpleCashFlow. Nearly every accessor reads straight from DAO_, so DAO_ must be
 * assigned before anything but the constructor and date() is called. The flow has two dates:
 * date() and the QLNet build use the inherited PaymentDate_, while cfDate() and the calculation
 * dates parse the record's yyyyMMdd strings.
 */
using DatabaseLayer;
using QLNet;
using System;

namespace InsuranceHedge
{
    public  class FP_SimpleCashFlow : FP_CashFlow
    {
        public clsMAST_CF_SIMPLE_TB DAO_;
        public FP_SimpleCashFlow() : base()
        {
            // Simple flows belong to neither swap side, so the leg type is set to ETC.
            LEG_TYP_Type_ =clsMAST_SWAP_TB.LEG_TYP_Type.ETC;
        }
        public override DateTime date()
        {
            return this.PaymentDate_;
        }
        public override bool insert()
        {
            return this.DAO_.Insert();
        }

        /// <summary>
        /// The parameter is not read; the amount comes from the record and the date from
        /// PaymentDate_, which is passed where QLNet expects its own Date type.
        /// </summary>
        public override CashFlow build_ql_cf(FP_Parameter fp_parameter)
        {
            double AMOUNT_ = this.DAO_.AMOUNT;
            Date paymentDate = this.PaymentDate_;

            CashFlow ret = new SimpleCashFlow(AMOUNT_, paymentDate);

            return ret;
        }

        public override void deleteCashFlow()
        {
            this.DAO_.DeleteID();
        }
        public override void fixing_calulate(DateTime refDate)
        {
 
        }

        public override string cfType()
        {
            return "Simple";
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

        /// <summary>
        /// Unlike date(), this reads the record's unadjusted CASHFLOW_DT rather than PaymentDate_.
        /// </summary>
        public override DateTime cfDate()
        {
            return ConvertingTool.ToDateTime(DAO_.CASHFLOW_DT);
        }

        public override string payoffDescription()
        {
            return "amount : " + DAO_.AMOUNT;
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
