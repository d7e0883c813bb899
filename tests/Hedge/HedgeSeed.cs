/*
 * Seeds the hedge tests' data. ClearAll connects and empties every table those tests touch, and
 * the other helpers each insert one kind of row with fixed defaults. Dates are passed as DateTime
 * and stored as yyyyMMdd text through D. BlackScholes gives closed-form option prices, built on a
 * polynomial approximation of the normal CDF in N.
 */
using System;
using DatabaseLayer;

namespace Tests.Hedge
{
    /// <summary>Seed rows for the 003 tests (each test clears the tables it uses first).</summary>
    static class HedgeSeed
    {
        public static void ClearAll()
        {
            // Connect is called here so that ClearAll can run before anything else has opened the
            // connection.
            DataBaseConnection.Connect();
            clsMAST_BOOKINFO_TB.TableClear();
            clsMAST_FP_INSTRUMENT_TB.TableClear();
            clsMAST_INDEXFUTURES_TB.TableClear();
            clsMAST_INDEXOPTION_TB.TableClear();
            clsMAST_FTP_DEPOSITELOAN_TB.TableClear();
            clsMAST_SWAP_TB.TableClear();
            clsMAST_VANILLA_SWAP_INFO_TB.TableClear();
            clsMAST_LEGINFO_FIXED_TB.TableClear();
            clsMAST_LEGINFO_VANILLA_FLOATING_TB.TableClear();
            clsMAST_CF_FIXED_TB.TableClear();
            clsMAST_CF_VANILLA_FLOATING_TB.TableClear();
            clsHITM_FP_POSITION_TB.TableClear();
            clsHITM_FP_GREEKRESULT_TB.TableClear();
            clsHITM_FP_CASHFLOWRESULT_TB.TableClear();
            clsHITM_CASH_INSTOCK_TB.TableClear();
            clsHITM_TRADEINFO_TB.TableClear();
            clsHDAT_MARKETDATA_TB.TableClear();
            clsHDAT_CURVEDATA_TB.TableClear();
            clsHDAT_BATCHJOB_RESULT_TB.TableClear();
            clsSET_EVALUATIONCURVE_TB.TableClear();
            clsSET_SCENARIO_TB.TableClear();
            clsTRADABLE_KRX_INDEXFUTURES_TB.TableClear();
            clsTRADABLE_KRX_INDEXOPTION_TB.TableClear();
            clsTRADABLE_OTC_VANILLA_IRS_TB.TableClear();
            clsHITM_CALENDAR_TB.TableClear();
        }

        public static string D(DateTime d)
        {
            // Produces eight-digit text, so 2 January 2024 becomes 20240102.
            return d.ToString("yyyyMMdd");
        }

        public static void Book(string bookCD, string parent)
        {
            // The book is open from 20200101 to 20991231.
            var b = new clsMAST_BOOKINFO_TB { BOOK_CD = bookCD, BOOK_NM = bookCD, PARENT_BOOK_CD = parent, OPEN_DT = "20200101", CLOSE_DT = "20991231" };
            b.Insert();
        }

        public static void Market(DateTime date, string index, double last)
        {
            new clsHDAT_MARKETDATA_TB { REF_DT = D(date), INDEX_CD = index, LAST = last }.Insert();
        }

        /// <summary>A flat curve: the same rate at every tenor.</summary>
        public static void FlatCurve(DateTime date, string curve, clsHDAT_CURVEDATA_TB.RATE_TYP_Type type, double rate)
        {
            // TENOR_SEQ runs from 1 to 7 in this array's order.
            string[] tenors = { "3M", "6M", "1Y", "2Y", "3Y", "5Y", "10Y" };
            for (int i = 0; i < tenors.Length; i++)
                new clsHDAT_CURVEDATA_TB { REF_DT = D(date), CURVE_CD = curve, RATE_TYP = (int)type, TENOR_SEQ = i + 1, TENOR = tenors[i], RATE = rate }.Insert();
        }

        public static void Master(string id, int fpType, string book, DateTime booked, string maturity)
        {
            new clsMAST_FP_INSTRUMENT_TB
            {
                // The defaults are notional 0, quantity 1, KRW with an FX rate of 1, and both the
                // effective and booked dates set to the booked date.
                INSTRUMENT_ID = id, INSTRUMENT_NM = id, FP_MASTER_TYP = fpType, NOTIONAL = 0, QUANTITY = 1, CURR = "KRW", FX_RATE = 1,
                EFFECTIVE_DT = D(booked), MATURITY_DT = maturity, COMPOSITE_ID = "", BOOK_CD = book, BOOKED_DT = D(booked), CLOSED_DT = "20991231",
            }.Insert();
        }

        public static void Position(string id, int fpType, string book, DateTime date, double qnt, double accountIndex, double evalAmt)
        {
            new clsHITM_FP_POSITION_TB
            {
                // The ID is "P", then the yyMMdd date, then the instrument, then "9", so 2 January
                // 2024 with "F1" gives "P240102F19".
                POSITION_ID = "P" + D(date).Substring(2) + id + "9", POSITION_DT = D(date), BOOK_CD = book, INSTRUMENT_ID = id, FP_MASTER_TYP = fpType,
                INSTRUMENT_QNT = qnt, EVAL_CURR = "KRW", CURR_RATE = 1, ACCOUNT_INDEX = accountIndex, EVAL_AMT = evalAmt,
            }.Insert();
        }

        /// <summary>Black-Scholes price with continuous rate r and dividend yield q.</summary>
        public static double BlackScholes(bool call, double s, double k, double t, double r, double q, double vol)
        {
            // t and vol must both be positive, or this divides by zero.
            double d1 = (Math.Log(s / k) + (r - q + 0.5 * vol * vol) * t) / (vol * Math.Sqrt(t));
            double d2 = d1 - vol * Math.Sqrt(t);
            // With w set to -1, the same formula gives the put price, K·e^(-rt)·N(-d2) −
            // S·e^(-qt)·N(-d1).
            double w = call ? 1 : -1;
            return w * (s * Math.Exp(-q * t) * N(w * d1) - k * Math.Exp(-r * t) * N(w * d2));
        }

        static double N(double x)
        {
            // Abramowitz-Stegun 7.1.26 on erf, |error| < 1.5e-7
            double z = Math.Abs(x) / Math.Sqrt(2), t = 1 / (1 + 0.3275911 * z);
            // erf is evaluated only at the non-negative z = |x|/√2.
            double erf = 1 - ((((1.061405429 * t - 1.453152027) * t + 1.421413741) * t - 0.284496736) * t + 0.254829592) * t * Math.Exp(-z * z);
            // The sign of x chooses between 1 + erf and 1 − erf, because N(−x) = 1 − N(x).
            return x >= 0 ? 0.5 * (1 + erf) : 0.5 * (1 - erf);
        }
    }
}
