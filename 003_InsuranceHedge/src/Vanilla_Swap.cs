/*
 * Models a fixed-for-floating interest rate swap as a Swap_instrument with one fixed and one
 * floating leg, each holding a list of coupon cash flows. CreateTradableCode builds an unbooked
 * swap from a tradable product row and fills the master, swap and leg rows. It builds both legs
 * with opposite pay/receive signs. bookingMaster writes these rows, and loadDetail reads them back
 * by instrument ID. calculate prices the swap with QLNet through calculateImpl under each stored
 * scenario, a base shift and a null scenario, then writes greek rows against the CD91 market level
 * and each coupon's amount and discount factor. result_load_db reads those coupon results back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Controls;

using QLNet;

using System.Windows;
using DatabaseLayer;
using System.Data;

namespace InsuranceHedge
{
    public class Vanilla_Swap : Swap_instrument
    {
        /// <summary>
        /// Swap-level row carrying the pay/receive sign and tenors; its INSTRUMENT_ID is the key
        /// that loadCashflow, calculate and the cash-flow save use.
        /// </summary>
        public clsMAST_VANILLA_SWAP_INFO_TB SwapDAO_;

        /// <summary>
        /// Starts with empty legs and an empty swap row, so CreateTradableCode and loadDetail can
        /// fill them in place.
        /// </summary>
        public Vanilla_Swap()
        {
            InstrumentType_ = InstrumentType.Swap;
            FixedLegInfo_ = new FixedLegInfo();
            FloatingLegInfo_ = new FloatingLegInfo();
            SwapDAO_ = new clsMAST_VANILLA_SWAP_INFO_TB();
        }

        public FixedLegInfo FixedLegInfo_ { set; get; }
        public FloatingLegInfo FloatingLegInfo_ { set; get; }

        /// <summary>
        /// Books the base master first, then the swap row, then each leg's rows, all under the same
        /// booking date and book code.
        /// </summary>
        public override void bookingMaster(System.DateTime bookingDate, string book_cd)
        {
            this.fpMasterBaseBooking(bookingDate, book_cd);

            this.SwapDAO_.Insert();

            FixedLegInfo_.legBooking(bookingDate, book_cd);
            FloatingLegInfo_.legBooking(bookingDate, book_cd);
        }

        /// <summary>
        /// Both legs load by the swap row's INSTRUMENT_ID, so SwapDAO_ must be filled first, as
        /// loadDetail does, or the legs load under an empty ID.
        /// </summary>
        public override void loadCashflow()
        {
            string instrumentID = SwapDAO_.INSTRUMENT_ID;
            FixedLegInfo_.loadLegInfo(instrumentID);
            FloatingLegInfo_.loadLegInfo(instrumentID);
        }

        public void calculateHPC(System.DateTime calcDate)
        {
            
        }

        /// <summary>
        /// Prices every stored scenario for this master type, then the base-shift and null
        /// scenarios, and writes result and cash-flow rows. fp_parameter.ScenarioInfo_ is left set
        /// to the null scenario on return.
        /// </summary>
        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
            // QLNet's evaluation date is global and decides which coupons are still to be paid.
            Settings.setEvaluationDate(calcDate);
            List<ScenarioInfo> scenarioList = new List<ScenarioInfo>();
            List<double> calcPriceList = new List<double>();

            // scenario list is prepared per each instrument
            {
                clsSET_SCENARIO_TB scenarioTB = new clsSET_SCENARIO_TB();
                scenarioTB.FP_MASTER_TYP = this.baseDAO_.FP_MASTER_TYP;

                // Each returned row becomes one scenario; when there are none, only the base and
                // null runs are saved.
                foreach (DataRow row in scenarioTB.Select().Select())
                {
                    scenarioList.Add(new ScenarioInfo() { DAO_ = clsSET_SCENARIO_TB.Create(row) });
                }
            }

            foreach (ScenarioInfo scenarioInfo in scenarioList)
            {
                fp_parameter.ScenarioInfo_ = scenarioInfo;
                // calculateImpl overwrites the coupons' stored amounts on every call, so only the
                // price is kept per scenario here.
                double calcPrice = calculateImpl(calcDate, fp_parameter);
                scenarioInfo.CalcPrice_ = calcPrice;
                calcPriceList.Add(calcPrice);
            }

            // after scenario calculation
            // Base
            fp_parameter.ScenarioInfo_ = ScenarioInfo.BaseParallelShift();
            // Price under the base parallel shift, used only for the delta below.
            double mainPrice = calculateImpl(calcDate, fp_parameter);

            // Delta
            fp_parameter.ScenarioInfo_ = ScenarioInfo.NullScenario();
            // The unshifted run comes last, so the coupon amounts and discount factors left in the
            // legs, and later written by cf_insert, come from the unshifted curve.
            double basePrice = calculateImpl(calcDate, fp_parameter);

            // save result
            {
                var calculateResult = new clsHITM_FP_GREEKRESULT_TB();

                // base the unit price
                {
                    var db = new clsHDAT_MARKETDATA_TB();
                    db.REF_DT = calcDate.ToString("yyyyMMdd");
                    db.INDEX_CD = "CD91";
                    // A count of 0 means there is no CD91 row for calcDate, and the method throws
                    // before any result or cash-flow row is written.
                    if (db.SelectOwn() == 0)
                    {
                        throw new Exception("market data does not exist : " + db.REF_DT + " " + db.INDEX_CD);
                    }

                    // base
                    calculateResult.CALC_DT = calcDate.ToString("yyyyMMdd");
                    calculateResult.INSTRUMENT_ID = this.SwapDAO_.INSTRUMENT_ID;
                    calculateResult.UNDERLYING_ID = db.INDEX_CD;
                    calculateResult.UNDERLYING_VALUE = db.LAST;
                    // Delta is the shifted price minus the unshifted price, e.g. 1,250,000 −
                    // 1,200,000 gives 50,000.
                    calculateResult.DELTA = mainPrice - basePrice;
                    calculateResult.GAMMA = 0;
                    calculateResult.VEGA = 0;
                    calculateResult.CALC_PRICE = basePrice;
                    calculateResult.CALCULATED_FLAG = 1;
                    calculateResult.CALCULATED_TIME = DateTime.Now.ToString("HHmmss");
                    calculateResult.CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FIXED_ACCRUAL;
                    calculateResult.UpdateDateResult();

                    // scenario
                    foreach (ScenarioInfo scenarioInfo in scenarioList)
                    {
                        calculateResult.UNDERLYING_ID = scenarioInfo.ScenarioCode_;
                        calculateResult.UNDERLYING_VALUE = db.LAST;
                        calculateResult.DELTA = scenarioInfo.CalcPrice_ - basePrice;
                        calculateResult.GAMMA = 0;
                        calculateResult.VEGA = 0;
                        calculateResult.CALC_PRICE = scenarioInfo.CalcPrice_;
                        calculateResult.CALCULATED_FLAG = 1;
                        calculateResult.CALCULATED_TIME = DateTime.Now.ToString("HHmmss");
                        calculateResult.CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FIXED_ACCRUAL;
                        calculateResult.UpdateDateResult();
                    }

                    // cash flow
                    {
                        // Fixed coupons are stored with the swap's sign and floating coupons with
                        // its negation, matching the signs the legs were built with; numbering
                        // starts at 1 in each leg.
                        int payRec = this.SwapDAO_.PAY_REC;
                        int payRec_rev = payRec * -1;

                        for (int i = 0; i < FixedLegInfo_.FP_CashFlowList_.Count; ++i)
                        {
                            FixedLegInfo_.FP_CashFlowList_[i].cf_insert(calcDate, i + 1, this.SwapDAO_.INSTRUMENT_ID, this.SwapDAO_.INSTRUMENT_TYP, payRec);
                        }

                        for (int i = 0; i < FloatingLegInfo_.FP_CashFlowList_.Count; ++i)
                        {
                            FloatingLegInfo_.FP_CashFlowList_[i].cf_insert(calcDate, i + 1, this.SwapDAO_.INSTRUMENT_ID, this.SwapDAO_.INSTRUMENT_TYP, payRec_rev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds QLNet cash flows from each coupon under the scenario in fp_parameter and prices
        /// them on the KRW curve. It then writes each coupon's amount and discount factor back,
        /// replacing the values left by the previous call.
        /// </summary>
        public double calculateImpl(DateTime calcDate, FP_Parameter fp_parameter)
        {
            List<CashFlow> fixedCFs = new List<CashFlow>();
            List<CashFlow> floatingCFs = new List<CashFlow>();

            foreach (var cfInfo in FixedLegInfo_.FP_CashFlowList_)
            {
                fixedCFs.Add(cfInfo.build_ql_cf(fp_parameter));
            }

            foreach (var cfInfo in FloatingLegInfo_.FP_CashFlowList_)
            {
                floatingCFs.Add(cfInfo.build_ql_cf(fp_parameter));
            }
            
            // QLNet pays the first leg: the fixed leg when paying fixed (PAY_REC -1), else the floating leg.
            Swap swap = this.SwapDAO_.PAY_REC == -1 ? new Swap(fixedCFs, floatingCFs) : new Swap(floatingCFs, fixedCFs);
            // The same KRW curve from fp_parameter drives both the engine's discounting and the
            // stored discount factors.
            Handle<YieldTermStructure> yc = new Handle<YieldTermStructure>(fp_parameter.getYieldCurve("KRW"));

            // pricing engine
            swap.setPricingEngine(new QLNet.DiscountingSwapEngine(yc, null, null, null));

            // QLNet's NPV pays the first leg and receives the second, so a pay-fixed swap (PAY_REC
            // -1) gains when the floating leg is worth more than the fixed leg.
            double npv = swap.NPV();

            // cash flow save
            {
                // Index i matches coupon i because fixedCFs and floatingCFs were built in list
                // order above.
                for (int i = 0; i < FixedLegInfo_.FP_CashFlowList_.Count; ++i)
                {
                    FixedLegInfo_.FP_CashFlowList_[i].CashFlowAmount_ = fixedCFs[i].amount();
                    // With extrapolation off, a payment date past the curve's last date makes
                    // QLNet throw.
                    FixedLegInfo_.FP_CashFlowList_[i].DiscountFactor_ = yc.currentLink().discount((Date)FixedLegInfo_.FP_CashFlowList_[i].PaymentDate_, false);
                }

                for (int i = 0; i < FloatingLegInfo_.FP_CashFlowList_.Count; ++i)
                {
                    FloatingLegInfo_.FP_CashFlowList_[i].CashFlowAmount_ = floatingCFs[i].amount();
                    FloatingLegInfo_.FP_CashFlowList_[i].DiscountFactor_ = yc.currentLink().discount((Date)FloatingLegInfo_.FP_CashFlowList_[i].PaymentDate_, false);
                }
            }

            return npv;
        }

        /// <summary>
        /// Throws when availableTradeCD has no tradable product row. Otherwise returns an unbooked
        /// swap with a new ID shared by the master, swap and leg rows, and both legs' coupons built
        /// from effective.
        /// </summary>
        public static Vanilla_Swap CreateTradableCode(string availableTradeCD, bool fixedPayFlag, long notional, DateTime effective, double fixedRate)
        {
            var swapProductInfo = new clsTRADABLE_OTC_VANILLA_IRS_TB();
            swapProductInfo.INST_CD = availableTradeCD;
            int result = swapProductInfo.SelectOwn();
            if (result == 0)
            {
                throw new Exception(availableTradeCD + " : is not tradable.");
            }

            int maturityYearMuliplier = ConvertingTool.TenorMuliplier(swapProductInfo.MATURITY_TENOR);
            int legTenorMuliplier = ConvertingTool.TenorMuliplier(swapProductInfo.LEG_TENOR);

            var swap = new Vanilla_Swap();

            int couponNumberPerYear = 12 / legTenorMuliplier;

            var instID = IDGenerator.getNewInstrumentID(swap.InstrumentType_, effective, swap);
            swap.baseDAO_.INSTRUMENT_ID = instID;
            // A fixedRate of 0.025 with fixedPayFlag set gives the name "0.025 Pay " followed by
            // the product's maturity tenor.
            swap.baseDAO_.INSTRUMENT_NM = fixedPayFlag ? fixedRate + " Pay " + swapProductInfo.MATURITY_TENOR : fixedRate + " Receive " + swapProductInfo.MATURITY_TENOR;
            swap.baseDAO_.FP_MASTER_TYP = clsHITM_FP_GREEKRESULT_TB.FP_MASTER_TYP_Type.VANILLA_SWAP;
            swap.baseDAO_.NOTIONAL = notional;
            swap.baseDAO_.PRICE = fixedRate;
            swap.baseDAO_.QUANTITY = 1.0;
            swap.baseDAO_.CURR = "KRW";
            swap.baseDAO_.FX_RATE = 1.0;
            swap.baseDAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            // Maturity is effective plus maturityYearMuliplier years, in yyyyMMdd form, and the
            // swap and leg rows repeat the same value.
            swap.baseDAO_.MATURITY_DT = effective.AddYears(maturityYearMuliplier).ToString("yyyyMMdd");
            swap.baseDAO_.BOOKED_DT = "";
            swap.baseDAO_.CLOSED_DT = "20991231";

            swap.SwapDAO_.INSTRUMENT_ID = instID;
            swap.SwapDAO_.INSTRUMENT_TYP = swap.baseDAO_.FP_MASTER_TYP;
            swap.SwapDAO_.NOTIONAL = notional;
            swap.SwapDAO_.CURR = "KRW";
            swap.SwapDAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            swap.SwapDAO_.MATURITY_DT = effective.AddYears(maturityYearMuliplier).ToString("yyyyMMdd");
            swap.SwapDAO_.COUPON_TENOR = swapProductInfo.LEG_TENOR;
            swap.SwapDAO_.MATURITY_TENOR = maturityYearMuliplier.ToString() + "Y";
            // PAY_REC -1 means paying fixed and 1 means receiving fixed; calculateImpl's leg order
            // and the cash-flow save both read this sign.
            swap.SwapDAO_.PAY_REC = fixedPayFlag? -1 : 1;
            swap.SwapDAO_.FLOATING_LEG_BDC = 0;
            swap.SwapDAO_.FLOATING_LEG_DC = 0;
            swap.SwapDAO_.FIXED_LEG_BDC = 0;
            swap.SwapDAO_.FIXED_LEG_DC = 0;

            // fixed leg
            var fixedLegInfo = swap.FixedLegInfo_;
            
            fixedLegInfo.LegDAO_.INSTRUMENT_ID = instID;
            fixedLegInfo.LegDAO_.LEG_TYP = 0;
            fixedLegInfo.LegDAO_.NOTIONAL = notional;
            fixedLegInfo.LegDAO_.CURR = "KRW";
            fixedLegInfo.LegDAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            fixedLegInfo.LegDAO_.MATURITY_DT = effective.AddYears(maturityYearMuliplier).ToString("yyyyMMdd");
            fixedLegInfo.LegDAO_.LEG_TENOR = swapProductInfo.LEG_TENOR;

            fixedLegInfo.LegDAO_.FIXED_RATE = fixedRate;

            // The fixed leg is built with the swap's sign and the floating leg below with its
            // negation, so the two legs carry opposite signs.
            fixedLegInfo.buildFromLegInfo(effective, swap.SwapDAO_.PAY_REC);

            // floating leg
            var floatingLegInfo = swap.FloatingLegInfo_;
            floatingLegInfo.LegDAO_.INSTRUMENT_ID = instID;
            floatingLegInfo.LegDAO_.LEG_TYP = 0;
            floatingLegInfo.LegDAO_.NOTIONAL = notional;
            floatingLegInfo.LegDAO_.CURR = "KRW";
            floatingLegInfo.LegDAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            floatingLegInfo.LegDAO_.MATURITY_DT = effective.AddYears(maturityYearMuliplier).ToString("yyyyMMdd");
            floatingLegInfo.LegDAO_.LEG_TENOR = swapProductInfo.LEG_TENOR;

            floatingLegInfo.LegDAO_.FIXING_INDEX_CD = swapProductInfo.FLOATING_INDEX_CD;
            floatingLegInfo.LegDAO_.GREARING = 1.0;
            floatingLegInfo.LegDAO_.SPREAD = 0.0;
            floatingLegInfo.LegDAO_.CAP = 10.0;
            floatingLegInfo.LegDAO_.FLOOR = -10.0;
            floatingLegInfo.LegDAO_.INARREAR = 0;

            floatingLegInfo.buildFromLegInfo(effective, swap.SwapDAO_.PAY_REC * -1);

            return swap;
        }

        public override Control view(bool isBooked)
        {
            var v = new VanillaIRS_SwapView();
            return v;
        }

        /// <summary>
        /// Throws when no swap row exists for inst_cd; otherwise SwapDAO_ is filled and both legs
        /// load by that same ID.
        /// </summary>
        public override void loadDetail(string inst_cd)
        {
            this.SwapDAO_.INSTRUMENT_ID = inst_cd;

            if (this.SwapDAO_.SelectOwn() == 0)
            {
                throw new Exception("detail master information does not exist : " + inst_cd);
            }

            loadCashflow();
        }

        public override void delete_instrument()
        {
            // Deletes by the base record's instrument ID, which CreateTradableCode sets to the
            // same value as the swap and leg IDs.
            baseDAO_.DeleteInst(baseDAO_.INSTRUMENT_ID);
        }

        public override void build_emptyResult(DateTime refDate)
        {
            base.build_emptyResult(refDate);
        }

        /// <summary>
        /// calculate only updates the result rows, so the cleared date gets its empty rows back.
        /// </summary>
        public override void delete_result(string calcDateStr, string instID)
        {
            reset_result(calcDateStr, instID);
        }

        /// <summary>
        /// Reads the stored cash-flow results of both legs into their coupons.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
            // Fixed coupons are visited first, then floating ones; each coupon reads its own
            // stored result for the date, ID and type.
            foreach (var cf in FixedLegInfo_.FP_CashFlowList_.Concat(FloatingLegInfo_.FP_CashFlowList_))
            {
                cf.setCalcResult(calcDate, instrumentid, calcType);
            }
        }

        /// <summary>
        /// The curves come with the FP_Parameter given to calculate.
        /// </summary>
        public override void setParameter(DateTime refDate)
        {
        }

        /// <summary>
        /// 계산을 위해 언더라잉 리스트를 반환
        /// </summary>
        /// <param name="unders"></param>
        public override void underlyingList(List<string> unders)
        {
            // Only the floating leg is asked, as only it is given a fixing index code in
            // CreateTradableCode.
            FloatingLegInfo_.underlyingList(unders);
        }
    }
}
