// Part of the instrumentCashFlow.exe stand-in: "--calcpara", the vanilla IRS calculator.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DatabaseLayer;
using QLNet;

namespace instrumentCashFlow
{
    /// <summary>
    /// Prices a booked vanilla IRS (FP_MASTER_TYP 2800) from its coupon rows (MAST_CF_FIXED,
    /// MAST_CF_VANILLA_FLOATING, LEG_ID = instrument ID) with the PARA_CALC_TXT parameters of the date:
    /// four [YIELDCURVE] blocks in the order pay discount, pay reference, receive discount, receive
    /// reference (zero rates, annual compounding, Actual/365, tenors from the date on the Korean
    /// calendar, modified following), and the [QUOTE] of the floating index on the date.
    /// A coupon pays on its leg's curves (PAY_RECEIVE -1: pay curves): fixed coupons N * rate * yf,
    /// floating coupons N * (GREARING * fixing + SPREAD) * yf, where the fixing is the stored fixing
    /// or market data for a past fixing date, the quote on the date, and the reference curve's
    /// annually compounded forward later on. Only flows paid after the date are priced, discounted and
    /// signed by PAY_RECEIVE; those paid already keep no rate, amount or discount factor. Writes the
    /// price (CALC_PRICE), the 1bp parallel shift of every curve (DELTA), the cash flows, and the 1bp
    /// partial rho per curve and tenor, all under CALCULATE_TYP CALC_NORMAL.
    /// </summary>
    static class VanillaIRSCalc
    {
        const double BP = 0.0001;

        class Curve
        {
            public string Name_;
            public List<string> Tenors_ = new List<string>();
            public List<double> Rates_ = new List<double>();
        }

        class Coupon
        {
            public int Seq_, PayRec_, CashflowTyp_;
            public double Notional_, FixedRate_, Gearing_, Spread_, StoredFixing_;
            public bool Floating_, HasStoredFixing_;
            public DateTime Start_, End_, Payment_, FixingDate_;
            public string IndexCD_;
            // results of the last pricing
            public double Rate_, YearFrac_, Amount_, DiscountFactor_;
        }

        static DateTime date8(string s)
        {
            return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static void run(string refdate, string instid)
        {
            clsPARA_CALC_TXT_TB para = new clsPARA_CALC_TXT_TB();
            para.REF_DT = refdate;
            para.INSTRUMENT_ID = instid;
            if (para.SelectOwn() == 0) throw new Exception("no PARA_CALC_TXT : " + refdate + " " + instid);

            clsMAST_FP_INSTRUMENT_TB master = new clsMAST_FP_INSTRUMENT_TB();
            master.INSTRUMENT_ID = instid;
            if (master.SelectOwn() == 0) throw new Exception("no master : " + instid);
            if (master.FP_MASTER_TYP != 2800) throw new Exception("not a vanilla IRS : " + instid + " " + master.FP_MASTER_TYP);

            List<TextBlock> blocks = TextBlock.parse(para.PARA_TXT);
            List<Curve> curves = blocks.Where(b => b.Name_ == "YIELDCURVE").Select(readCurve).ToList();
            if (curves.Count != 4) throw new Exception("4 curves expected, got " + curves.Count);
            TextBlock quote = TextBlock.first(blocks, "QUOTE");

            DateTime refDate = date8(refdate);
            Settings.setEvaluationDate(refDate);
            List<Coupon> coupons = loadCoupons(instid);

            double npv = price(refDate, curves, quote, coupons, null, 0);
            double shifted = price(refDate, curves, quote, coupons, null, BP);
            List<KeyValuePair<string, double>> rhos = new List<KeyValuePair<string, double>>();
            foreach (Curve c in curves.GroupBy(x => x.Name_).Select(g => g.First()))
            {
                for (int i = 0; i < c.Tenors_.Count; i++)
                    rhos.Add(new KeyValuePair<string, double>(c.Tenors_[i], price(refDate, curves, quote, coupons, c.Name_ + "|" + i, BP) - npv));
            }
            // the coupons keep the results of this last, unshifted run
            price(refDate, curves, quote, coupons, null, 0);

            writeResults(refdate, instid, quote, npv, shifted - npv, coupons, curves, rhos);
        }

        static Curve readCurve(TextBlock b)
        {
            Curve c = new Curve { Name_ = b.text("NAME") };
            c.Tenors_.AddRange(b.text("CURVE_TENOR").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (string v in b.text("CURVE_VALUE").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                c.Rates_.Add(double.Parse(v, CultureInfo.CurrentCulture));
            return c;
        }

        /// <summary>The curve with every rate moved by shift, or only node "name|index" when bumpNode is set.</summary>
        static YieldTermStructure build(Curve c, DateTime refDate, string bumpNode, double shift)
        {
            CalendarManager cal = new CalendarManager(refDate);
            List<Date> dates = new List<Date>();
            List<double> rates = new List<double>();
            for (int i = 0; i < c.Tenors_.Count; i++)
            {
                bool bumped = bumpNode == null || bumpNode == c.Name_ + "|" + i;
                dates.Add(cal.adjust(refDate, c.Tenors_[i], BusinessDayConv.MODIFIED));
                rates.Add(c.Rates_[i] + (bumped ? shift : 0));
            }
            Cubic monotonicCubicNaturalSpline = new Cubic(CubicInterpolation.DerivativeApprox.Spline, true,
                CubicInterpolation.BoundaryCondition.SecondDerivative, 0, CubicInterpolation.BoundaryCondition.SecondDerivative, 0);
            return new InterpolatedZeroCurve<Cubic>(dates, rates, new Actual365Fixed(), monotonicCubicNaturalSpline,
                Compounding.Compounded, Frequency.Annual, new Date(refDate));
        }

        static List<Coupon> loadCoupons(string instid)
        {
            List<Coupon> coupons = new List<Coupon>();
            clsMAST_CF_FIXED_TB fixedTB = new clsMAST_CF_FIXED_TB();
            fixedTB.LEG_ID = instid;
            foreach (DataRow row in fixedTB.Select().Rows)
            {
                clsMAST_CF_FIXED_TB f = clsMAST_CF_FIXED_TB.Create(row);
                coupons.Add(new Coupon
                {
                    Seq_ = f.SEQ, PayRec_ = f.PAY_RECEIVE, Notional_ = f.NOTIONAL, FixedRate_ = f.FIXED_RATE,
                    CashflowTyp_ = (int)clsMAST_SWAP_TB.LEG_TYP_Type.FIXED,
                    Start_ = date8(f.CALC_START_DT), End_ = date8(f.CALC_END_DT), Payment_ = date8(f.CASHFLOW_DT),
                });
            }
            clsMAST_CF_VANILLA_FLOATING_TB floatingTB = new clsMAST_CF_VANILLA_FLOATING_TB();
            floatingTB.LEG_ID = instid;
            foreach (DataRow row in floatingTB.Select().Rows)
            {
                clsMAST_CF_VANILLA_FLOATING_TB f = clsMAST_CF_VANILLA_FLOATING_TB.Create(row);
                coupons.Add(new Coupon
                {
                    Seq_ = f.SEQ, PayRec_ = f.PAY_RECEIVE, Notional_ = f.NOTIONAL, Floating_ = true,
                    CashflowTyp_ = (int)clsMAST_SWAP_TB.LEG_TYP_Type.FLOATING,
                    Gearing_ = f.GREARING, Spread_ = f.SPREAD, IndexCD_ = f.FIXING_INDEX_CD,
                    HasStoredFixing_ = f.FIXED_FIXING_CALCLATED == 1, StoredFixing_ = f.FIXED_FIXING,
                    Start_ = date8(f.CALC_START_DT), End_ = date8(f.CALC_END_DT), Payment_ = date8(f.CASHFLOW_DT),
                    FixingDate_ = date8(f.FIXING_DT),
                });
            }
            return coupons;
        }

        static double fixing(Coupon c, DateTime refDate, TextBlock quote, YieldTermStructure reference, DayCounter dc)
        {
            if (c.FixingDate_ > refDate)
                return reference.forwardRate(c.Start_, c.End_, dc, Compounding.Compounded, Frequency.Annual, false).rate();
            if (c.HasStoredFixing_)
                return c.StoredFixing_;
            if (c.FixingDate_ == refDate && quote.text("NAME") == c.IndexCD_)
                return quote.number("QUOTE_VALUE");
            clsHDAT_MARKETDATA_TB market = new clsHDAT_MARKETDATA_TB();
            market.REF_DT = c.FixingDate_.ToString("yyyyMMdd");
            market.INDEX_CD = c.IndexCD_;
            if (market.SelectOwn() == 0) throw new Exception("Index doesn't exit : " + market.REF_DT + " , " + market.INDEX_CD);
            return market.LAST;
        }

        static double price(DateTime refDate, List<Curve> curves, TextBlock quote, List<Coupon> coupons, string bumpNode, double shift)
        {
            YieldTermStructure[] ts = curves.Select(c => build(c, refDate, bumpNode, shift)).ToArray();
            DayCounter dc = new Actual365Fixed();
            double npv = 0;
            foreach (Coupon c in coupons)
            {
                // pay leg: curves 0 (discount) and 1 (reference); receive leg: curves 2 and 3
                int k = c.PayRec_ == -1 ? 0 : 2;
                c.YearFrac_ = dc.yearFraction(c.Start_, c.End_);
                if (c.Payment_ <= refDate)
                    continue;
                c.Rate_ = c.Floating_ ? c.Gearing_ * fixing(c, refDate, quote, ts[k + 1], dc) + c.Spread_ : c.FixedRate_;
                c.Amount_ = c.Notional_ * c.Rate_ * c.YearFrac_;
                c.DiscountFactor_ = ts[k].discount(c.Payment_, true);
                npv += c.PayRec_ * c.Amount_ * c.DiscountFactor_;
            }
            return npv;
        }

        static void writeResults(string refdate, string instid, TextBlock quote, double npv, double delta,
            List<Coupon> coupons, List<Curve> curves, List<KeyValuePair<string, double>> rhos)
        {
            int calcTyp = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.CALC_NORMAL;
            string now = DateTime.Now.ToString("HHmmss");
            DateTime refDate = date8(refdate);

            clsHITM_FP_GREEKRESULT_TB old = new clsHITM_FP_GREEKRESULT_TB();
            old.CALC_DT = refdate;
            old.INSTRUMENT_ID = instid;
            old.SEQ = 1;
            old.Delete();
            clsHITM_FP_GREEKRESULT_TB greek = new clsHITM_FP_GREEKRESULT_TB();
            greek.FP_GREEKRESULT_ID = "R" + refdate.Substring(2, 6) + instid + "9";
            greek.CALC_DT = refdate;
            greek.INSTRUMENT_ID = instid;
            greek.INSTRUMENT_TYP = 2800;
            greek.SEQ = 1;
            greek.UNDERLYING_ID = quote.text("NAME");
            greek.UNDERLYING_VALUE = quote.number("QUOTE_VALUE");
            greek.DELTA = delta;
            greek.CALC_PRICE = npv;
            greek.CALCULATED_FLAG = 1;
            greek.CALCULATED_TIME = now;
            greek.CALCULATE_TYP = calcTyp;
            greek.Insert();

            new clsHITM_FP_CASHFLOWRESULT_TB().DeleteInstDate(refdate, instid);
            foreach (Coupon c in coupons)
            {
                clsHITM_FP_CASHFLOWRESULT_TB cf = new clsHITM_FP_CASHFLOWRESULT_TB();
                cf.FP_CASHFLOW_RESULT_ID = "C" + (c.PayRec_ == 1 ? "R" : "P") + refdate.Substring(2, 6) + instid + base36(c.Seq_, 3);
                cf.CALC_DT = refdate;
                cf.CASHFLOW_DT = c.Payment_.ToString("yyyyMMdd");
                cf.CASHFLOW_TYP = c.CashflowTyp_;
                cf.SEQ = c.Seq_;
                cf.INSTRUMENT_ID = instid;
                cf.INSTRUMENT_TYP = 2800;
                cf.PAY_REC = c.PayRec_;
                cf.NOTIONAL = c.Notional_;
                cf.CASHFLOW = c.Amount_;
                cf.DISCOUNT_FACTOR = c.DiscountFactor_;
                cf.CALCULATED_TIME = now;
                cf.CALCULATE_TYP = calcTyp;
                cf.DAYCOUNTER = "ACT365";
                cf.YEARFRAC = c.YearFrac_;
                // interest accrued up to the date within the running period
                cf.ACCRUAL = c.Start_ < refDate && refDate < c.End_ ? c.Amount_ * (refDate - c.Start_).TotalDays / (c.End_ - c.Start_).TotalDays : 0;
                cf.RATE = c.Rate_;
                cf.Insert();
            }

            new clsHITM_FP_PARTIALRHO_RESULT_TB().DeleteInstDate(refdate, instid);
            int n = 0;
            foreach (Curve c in curves.GroupBy(x => x.Name_).Select(g => g.First()))
            {
                foreach (string tenor in c.Tenors_)
                {
                    clsHITM_FP_PARTIALRHO_RESULT_TB rho = new clsHITM_FP_PARTIALRHO_RESULT_TB();
                    rho.CALC_DT = refdate;
                    rho.INSTRUMENT_ID = instid;
                    rho.CURVE_CD = c.Name_;
                    rho.TENOR = tenor;
                    rho.PARTIAL_RHO = rhos[n++].Value;
                    rho.Insert();
                }
            }
        }

        static string base36(int index, int length)
        {
            const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            char[] s = new char[length];
            for (int i = length - 1; i >= 0; i--)
            {
                s[i] = digits[index % 36];
                index /= 36;
            }
            return new string(s);
        }
    }
}
