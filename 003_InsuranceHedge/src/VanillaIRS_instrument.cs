using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using DatabaseLayer;

namespace InsuranceHedge
{
    /// <summary>
    /// Vanilla interest rate swap (FP_MASTER_TYP 2800) priced by the outside calculator
    /// (instrumentCashFlow.exe). Its legs are booked as for Vanilla_Swap; the curves and the fixing
    /// quote go to PARA_CALC_TXT, and the calculator writes the greek and cash-flow results back.
    /// </summary>
    public class VanillaIRS_instrument : Swap_instrument
    {
        public VanillaIRS_instrument()
        {
            InstrumentType_ = InstrumentType.Swap;
            SwapDAO_ = new clsMAST_SWAP_TB();
            FixedLegInfo_ = new FixedLegInfo();
            FloatingLegInfo_ = new FloatingLegInfo();
            FP_PayCashFlowList_ = FixedLegInfo_.FP_CashFlowList_;
            FP_RecCashFlowList_ = FloatingLegInfo_.FP_CashFlowList_;
            VanillaIRS_instrument_parameter_ = new VanillaIRS_instrument_parameter();
            VanillaIRS_instrument_result_ = new VanillaIRS_instrument_result();
        }

        public clsMAST_SWAP_TB SwapDAO_ { get; set; }
        public FixedLegInfo FixedLegInfo_ { get; set; }
        public FloatingLegInfo FloatingLegInfo_ { get; set; }

        /// <summary>
        /// The coupons of the paying leg and of the receiving leg (PAY_REC -1: the fixed leg pays).
        /// </summary>
        public List<FP_CashFlow> FP_PayCashFlowList_ { get; private set; }
        public List<FP_CashFlow> FP_RecCashFlowList_ { get; private set; }

        public VanillaIRS_instrument_parameter VanillaIRS_instrument_parameter_ { get; set; }
        public VanillaIRS_instrument_result VanillaIRS_instrument_result_ { get; set; }

        private void assignPayRecLegs()
        {
            bool fixedPay = SwapDAO_.PAY_REC == -1;
            FP_PayCashFlowList_ = fixedPay ? FixedLegInfo_.FP_CashFlowList_ : FloatingLegInfo_.FP_CashFlowList_;
            FP_RecCashFlowList_ = fixedPay ? FloatingLegInfo_.FP_CashFlowList_ : FixedLegInfo_.FP_CashFlowList_;
        }

        /// <summary>
        /// Builds an unbooked swap from a tradable product code; throws if the code is not found.
        /// PRICE holds the fixed rate and QUANTITY the traded quantity; the spread goes on the
        /// floating leg. Paying fixed gives the fixed coupons PAY_RECEIVE -1, receiving gives 1,
        /// and the floating leg takes the opposite sign.
        /// </summary>
        public static VanillaIRS_instrument CreateTradableCode(string availableTradeCD, bool fixedPayFlag, double notional, int quantity, DateTime effective, double fixedRate, double spread)
        {
            var swapProductInfo = new clsTRADABLE_OTC_VANILLA_IRS_TB();
            swapProductInfo.INST_CD = availableTradeCD;
            if (swapProductInfo.SelectOwn() == 0)
            {
                throw new Exception(availableTradeCD + " : is not tradable.");
            }

            int maturityYear = ConvertingTool.TenorMuliplier(swapProductInfo.MATURITY_TENOR);
            string effectiveStr = effective.ToString("yyyyMMdd");
            string maturityStr = effective.AddYears(maturityYear).ToString("yyyyMMdd");
            int payRec = fixedPayFlag ? -1 : 1;

            var irs = new VanillaIRS_instrument();
            var instID = IDGenerator.getNewInstrumentID(irs.InstrumentType_, effective, irs);

            irs.baseDAO_.INSTRUMENT_ID = instID;
            irs.baseDAO_.INSTRUMENT_NM = fixedRate + (fixedPayFlag ? " Pay " : " Receive ") + swapProductInfo.MATURITY_TENOR;
            irs.baseDAO_.FP_MASTER_TYP = 2800;
            irs.baseDAO_.NOTIONAL = notional;
            irs.baseDAO_.PRICE = fixedRate;
            irs.baseDAO_.QUANTITY = quantity;
            irs.baseDAO_.CURR = "KRW";
            irs.baseDAO_.FX_RATE = 1.0;
            irs.baseDAO_.EFFECTIVE_DT = effectiveStr;
            irs.baseDAO_.MATURITY_DT = maturityStr;
            irs.baseDAO_.COMPOSITE_ID = "";
            irs.baseDAO_.COMPOSITE_TYP = 0;
            irs.baseDAO_.BOOKED_DT = "";
            irs.baseDAO_.CLOSED_DT = "20991231";

            irs.SwapDAO_.INSTRUMENT_ID = instID;
            irs.SwapDAO_.INSTRUMENT_TYP = irs.baseDAO_.FP_MASTER_TYP;
            irs.SwapDAO_.NOTIONAL = notional;
            irs.SwapDAO_.CURR = "KRW";
            irs.SwapDAO_.EFFECTIVE_DT = effectiveStr;
            irs.SwapDAO_.MATURITY_DT = maturityStr;
            irs.SwapDAO_.COUPON_TENOR = swapProductInfo.LEG_TENOR;
            irs.SwapDAO_.MATURITY_TENOR = swapProductInfo.MATURITY_TENOR;
            irs.SwapDAO_.PAY_REC = payRec;
            irs.SwapDAO_.FIXED_LEG_BDC = 0;
            irs.SwapDAO_.FIXED_LEG_DC = 0;
            irs.SwapDAO_.FLOATING_LEG_BDC = 0;
            irs.SwapDAO_.FLOATING_LEG_DC = 0;

            var fixedLeg = irs.FixedLegInfo_.LegDAO_;
            fixedLeg.INSTRUMENT_ID = instID;
            fixedLeg.LEG_TYP = (int)clsMAST_SWAP_TB.LEG_TYP_Type.FIXED;
            fixedLeg.NOTIONAL = notional;
            fixedLeg.CURR = "KRW";
            fixedLeg.EFFECTIVE_DT = effectiveStr;
            fixedLeg.MATURITY_DT = maturityStr;
            fixedLeg.LEG_TENOR = swapProductInfo.LEG_TENOR;
            fixedLeg.FIXED_RATE = fixedRate;
            irs.FixedLegInfo_.buildFromLegInfo(effective, payRec);

            var floatingLeg = irs.FloatingLegInfo_.LegDAO_;
            floatingLeg.INSTRUMENT_ID = instID;
            floatingLeg.LEG_TYP = (int)clsMAST_SWAP_TB.LEG_TYP_Type.FLOATING;
            floatingLeg.NOTIONAL = notional;
            floatingLeg.CURR = "KRW";
            floatingLeg.EFFECTIVE_DT = effectiveStr;
            floatingLeg.MATURITY_DT = maturityStr;
            floatingLeg.LEG_TENOR = swapProductInfo.LEG_TENOR;
            floatingLeg.FIXING_INDEX_CD = swapProductInfo.FLOATING_INDEX_CD;
            floatingLeg.GREARING = 1.0;
            floatingLeg.SPREAD = spread;
            floatingLeg.CAP = 10.0;
            floatingLeg.FLOOR = -10.0;
            floatingLeg.INARREAR = 0;
            irs.FloatingLegInfo_.buildFromLegInfo(effective, -payRec);

            irs.assignPayRecLegs();
            return irs;
        }

        public override void bookingMaster(DateTime bookingDate, string book_cd)
        {
            fpMasterBaseBooking(bookingDate, book_cd);
            SwapDAO_.Insert();
            FixedLegInfo_.legBooking(bookingDate, book_cd);
            FloatingLegInfo_.legBooking(bookingDate, book_cd);
        }

        public override void loadDetail(string inst_cd)
        {
            SwapDAO_.INSTRUMENT_ID = inst_cd;
            if (SwapDAO_.SelectOwn() == 0)
            {
                throw new Exception("detail master information does not exist : " + inst_cd);
            }
            loadCashflow();
        }

        public override void loadCashflow()
        {
            FixedLegInfo_.loadLegInfo(SwapDAO_.INSTRUMENT_ID);
            FloatingLegInfo_.loadLegInfo(SwapDAO_.INSTRUMENT_ID);
            assignPayRecLegs();
        }

        /// <summary>
        /// Removes the master, the swap row, both leg rows and their coupons, so that bookingMaster
        /// can write them again (the view's Save).
        /// </summary>
        public override void delete_instrument()
        {
            string instID = baseDAO_.INSTRUMENT_ID;
            baseDAO_.DeleteInst(instID);

            var swap = new clsMAST_SWAP_TB();
            swap.INSTRUMENT_ID = instID;
            swap.Delete();
            var fixedLeg = new clsMAST_LEGINFO_FIXED_TB();
            fixedLeg.INSTRUMENT_ID = instID;
            fixedLeg.Delete();
            var floatingLeg = new clsMAST_LEGINFO_VANILLA_FLOATING_TB();
            floatingLeg.INSTRUMENT_ID = instID;
            floatingLeg.Delete();

            var fixedCF = new clsMAST_CF_FIXED_TB();
            fixedCF.LEG_ID = instID;
            fixedCF.Delete();
            new clsMAST_CF_VANILLA_FLOATING_TB().DeleteInst(instID);
        }

        public override Control view(bool isBooked = false)
        {
            var v = new VanillaIRS_instrumentView(isBooked);
            v.ViewModel_ = this;
            v.read_instrument(this);
            return v;
        }

        public override void underlyingList(List<string> unders)
        {
            FloatingLegInfo_.underlyingList(unders);
        }

        /// <summary>
        /// Loads the calculator's inputs for refDate: the discount curve of the swap currency and
        /// the reference curve of the floating index (as mapped in SET_EVALUATIONCURVE, EXT_OTC
        /// rates) for both legs, and the index's quote on that date.
        /// </summary>
        public override void setParameter(DateTime refDate)
        {
            var mapping = new YieldCurve();
            string discountCurveID = mapping.indexCurveMapping(baseDAO_.CURR);
            string indexCD = FloatingLegInfo_.LegDAO_.FIXING_INDEX_CD;
            string referenceCurveID = mapping.indexCurveMapping(indexCD);

            var parameter = VanillaIRS_instrument_parameter_;
            parameter.PayDiscountCurve_ = YieldCurve.GetYieldCurve_DB(refDate, discountCurveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);
            parameter.RecDiscountCurve_ = YieldCurve.GetYieldCurve_DB(refDate, discountCurveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);
            parameter.PayReferenceCurve_ = YieldCurve.GetYieldCurve_DB(refDate, referenceCurveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);
            parameter.RecReferenceCurve_ = YieldCurve.GetYieldCurve_DB(refDate, referenceCurveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);
            parameter.PayDiscountCurve_.Name_ = parameter.RecDiscountCurve_.Name_ = discountCurveID;
            parameter.PayReferenceCurve_.Name_ = parameter.RecReferenceCurve_.Name_ = referenceCurveID;

            var quote = new clsHDAT_MARKETDATA_TB();
            quote.REF_DT = refDate.ToString("yyyyMMdd");
            quote.INDEX_CD = indexCD;
            if (quote.SelectOwn() == 0) throw new Exception("market data does not exist : " + quote.REF_DT + " " + indexCD);
            parameter.IndexSimpleQuote_ = new IndexSimpleQuote { Name_ = indexCD, Value_ = quote.LAST, ReferenceDate_ = refDate };
        }

        /// <summary>
        /// Writes the parameters of calcDate and has the outside calculator price the swap; it
        /// writes the SEQ 1 greek row and the cash-flow results of the date.
        /// </summary>
        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
            setParameter(calcDate);
            VanillaIRS_instrument_parameter_.write_parameterStr_db(baseDAO_.INSTRUMENT_ID, calcDate);

            BatchEXE.calcpara.refdate = calcDate.ToString("yyyyMMdd");
            BatchEXE.calcpara.instid = baseDAO_.INSTRUMENT_ID;
            BatchEXE.calcpara.execute();
        }

        /// <summary>
        /// The calculator writes the SEQ 1 row itself, so the date's results are only cleared.
        /// </summary>
        public override void delete_result(string calcDateStr, string instID)
        {
            clsHITM_FP_GREEKRESULT_TB result = new clsHITM_FP_GREEKRESULT_TB();
            result.CALC_DT = calcDateStr;
            result.DeleteDate(instID);
        }

        /// <summary>
        /// Reads the calculator's results of calcDate: the price row into the result object and each
        /// coupon's cash-flow result into its coupon.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
            VanillaIRS_instrument_result_.load_db(calcDate, instrumentid, calcType);
            foreach (var cf in FP_PayCashFlowList_.Concat(FP_RecCashFlowList_))
            {
                cf.setCalcResult(calcDate, instrumentid, calcType);
            }
        }
    }

    /// <summary>
    /// Inputs of the outside calculator for one swap: discount and reference curves per leg and the
    /// floating index quote.
    /// </summary>
    public class VanillaIRS_instrument_parameter
    {
        public VanillaIRS_instrument_parameter()
        {
            PayDiscountCurve_ = new YieldCurve();
            PayReferenceCurve_ = new YieldCurve();
            RecDiscountCurve_ = new YieldCurve();
            RecReferenceCurve_ = new YieldCurve();
            IndexSimpleQuote_ = new IndexSimpleQuote();
        }

        public YieldCurve PayDiscountCurve_ { get; set; }
        public YieldCurve PayReferenceCurve_ { get; set; }
        public YieldCurve RecDiscountCurve_ { get; set; }
        public YieldCurve RecReferenceCurve_ { get; set; }
        public IndexSimpleQuote IndexSimpleQuote_ { get; set; }

        /// <summary>
        /// The calculator reads the [YIELDCURVE] blocks by position: pay discount, pay reference,
        /// receive discount, receive reference; then the [QUOTE] block.
        /// </summary>
        public string build_paratxt()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(PayDiscountCurve_.build_paratxt());
            sb.Append(PayReferenceCurve_.build_paratxt());
            sb.Append(RecDiscountCurve_.build_paratxt());
            sb.Append(RecReferenceCurve_.build_paratxt());
            sb.Append(IndexSimpleQuote_.build_paratxt());
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the parameter text table with this swap's parameters for refDate, as
        /// QL_Calculator does before the calculator runs.
        /// </summary>
        public void write_parameterStr_db(string instId, DateTime refDate)
        {
            var paraTxt = new clsPARA_CALC_TXT_TB();
            paraTxt.DeleteAll();
            paraTxt.REF_DT = refDate.ToString("yyyyMMdd");
            paraTxt.INSTRUMENT_ID = instId;
            paraTxt.PARA_TXT = build_paratxt();
            paraTxt.Insert();
        }
    }

    /// <summary>
    /// The calculator's results for one swap and date, shown on the view's Result tab.
    /// </summary>
    public class VanillaIRS_instrument_result
    {
        public double NPV_ { get; set; }
        public double Delta_ { get; set; }
        public string UnderlyingID_ { get; set; }
        public double UnderlyingValue_ { get; set; }

        /// <summary>
        /// Reads the SEQ 1 greek row the calculator wrote; throws when there is none.
        /// </summary>
        public void load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
            var result = new clsHITM_FP_GREEKRESULT_TB();
            result.CALC_DT = calcDate.ToString("yyyyMMdd");
            result.INSTRUMENT_ID = instrumentid;
            result.SEQ = 1;
            result.CALCULATE_TYP = (int)calcType;
            if (result.SelectOwn() == 0)
            {
                throw new Exception("result does not exist : " + result.CALC_DT + " " + instrumentid);
            }
            NPV_ = result.CALC_PRICE;
            Delta_ = result.DELTA;
            UnderlyingID_ = result.UNDERLYING_ID;
            UnderlyingValue_ = result.UNDERLYING_VALUE;
        }
    }
}
