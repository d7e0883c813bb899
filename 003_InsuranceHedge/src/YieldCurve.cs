/*
 * Loads the rate rows for one curve and reference date from the database into ResultCuveData_. It
 * then turns them into a QLNet zero curve, a parameter text block or a view control. A load
 * through loadCurveData, loadCurveData_maxdate or a static factory must come first, because every
 * later step reads ResultCuveData_ and ReferenceDate_. Both yieldCurve overloads move each tenor
 * to a business day with the modified convention and add a scenario shift. They then build a
 * convex-monotone zero curve with annual compounding on Actual/365 Fixed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using QLNet;
using DatabaseLayer;

namespace InsuranceHedge
{
    public class YieldCurve : IParaText, System.ICloneable, IView
    {
        /// <summary>
        /// Written into the NAME= line of build_paratxt and copied by Clone. No load method sets
        /// it.
        /// </summary>
        public string Name_;
        /// <summary>
        /// Each load writes REF_DT, CURVE_CD and RATE_TYP here before querying. CurveButton shows
        /// CURVE_CD as its caption.
        /// </summary>
        public clsHDAT_CURVEDATA_TB  DAO_;
        /// <summary>
        /// The base date for tenor adjustment, and the reference date of the QLNet curve.
        /// </summary>
        public DateTime ReferenceDate_;

        /// <summary>
        /// Rows of the last load, in tenor order for loadCurveData. Every load clears the list
        /// first and then refills this same instance.
        /// </summary>
        public List<clsHDAT_CURVEDATA_TB> ResultCuveData_;

        public YieldCurve()
        {
            // Both objects are created up front, so the loads and Clone can write into them with
            // no null checks.
            DAO_ = new clsHDAT_CURVEDATA_TB();
            ResultCuveData_ = new List<clsHDAT_CURVEDATA_TB>();
        }

        /// <summary>
        /// Looks up evaluation-curve rows by index code and returns their CURVE_ID.
        /// </summary>
        public string indexCurveMapping(string indexCD)
        {
            string curveID = "";

            clsSET_EVALUATIONCURVE_TB dao = new clsSET_EVALUATIONCURVE_TB();
            dao.INDEX_CD = indexCD;
            DataTable dt = dao.Select();

            // Each row overwrites dao, so with several matches only the last row's CURVE_ID
            // survives. With no rows, the CURVE_ID of the query object itself is returned.
            foreach(DataRow row in dt.Select())
            {
                dao = clsSET_EVALUATIONCURVE_TB.Create(row);
            }

            curveID = dao.CURVE_ID;

            return curveID;
        }

        /// <summary>
        /// 특정 기준일, 커브ID, 금리타입 으로 데이터를 로드합니다.
        /// Tenor SEQ ASC 정렬전제 입니다.
        /// </summary>
        /// <param name="refDate"></param>
        /// <param name="curveID"></param>
        /// <param name="type"></param>
        public void loadCurveData(DateTime refDate, string curveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type type)
        {
            ReferenceDate_ = refDate;
            // The list is cleared before the query, so if the load throws below, ResultCuveData_
            // is left empty, not stale.
            ResultCuveData_.Clear();

            // REF_DT is the key as an eight-digit year-month-day string, for example 20240105.
            DAO_.REF_DT = refDate.ToString("yyyyMMdd");
            DAO_.CURVE_CD = curveID;
            DAO_.RATE_TYP = (int)type;
            DataTable dt = DAO_.Select();

            // Setting the sort on DefaultView does not reorder dt itself. The sort only takes
            // effect because the same expression is passed to dt.Select below.
            dt.DefaultView.Sort = "TENOR_SEQ ASC";

            // An empty result raises NoMarketDataExistException with the date, curve and query
            // log, so no caller gets an empty curve.
            if(dt.Rows.Count == 0)
            {
                throw new NoMarketDataExistException(DAO_.REF_DT, curveID, DAO_.QuaryLog_);
            }

            foreach (DataRow row in dt.Select("", dt.DefaultView.Sort))
            {
                ResultCuveData_.Add(clsHDAT_CURVEDATA_TB.Create(row));
            }
        }

        /// <summary>
        /// Max date로 로드하는 거
        /// </summary>
        /// <param name="refDate"></param>
        /// <param name="curveID"></param>
        /// <param name="type"></param>
        public void loadCurveData_maxdate(DateTime refDate, string curveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type type)
        {
            ReferenceDate_ = refDate;
            ResultCuveData_.Clear();

            // DAO_.REF_DT records the requested date, whichever date the max-date query actually
            // returns rows for.
            DAO_.REF_DT = refDate.ToString("yyyyMMdd");
            DAO_.CURVE_CD = curveID;
            DAO_.RATE_TYP = (int)type;
            DataTable dt = DAO_.SelectMaxDateCurveSelect(refDate, curveID, type);

            if (dt.Rows.Count == 0)
            {
                throw new NoMarketDataExistException(DAO_.REF_DT, curveID, DAO_.QuaryLog_);
            }

            // Unlike loadCurveData, no sort expression is given here, so rows keep the order the
            // table holds them in.
            foreach (DataRow row in dt.Select())
            {
                ResultCuveData_.Add(clsHDAT_CURVEDATA_TB.Create(row));
            }
        }

        /// <summary>
        /// This function return YieldTermStructure model of QLNet
        /// </summary>
        /// <returns></returns>
        public YieldTermStructure yieldCurve(CurveShift curveShift = null)
        {

            // A zero parallel shift stands in for null, so the loop can call shift on every row
            // without a check.
            if(curveShift == null)
            {
                curveShift = new ParallelCurveShift(0);
            }

            DayCounter dayCounter = new Actual365Fixed();
            List<Handle<Quote>> rates = new List<Handle<Quote>>();
            List<double> rate_values = new List<double>();
            List<Date> tenors = new List<Date>();

            {

                CalendarManager calendarManager = new CalendarManager(ReferenceDate_);

                foreach (clsHDAT_CURVEDATA_TB tradingSwapRate in ResultCuveData_)
                {
                    {
                        // The tenor code is rolled forward from ReferenceDate_ with the modified
                        // business-day rule, and that date is passed to shift.
                        DateTime d = calendarManager.adjust(ReferenceDate_, tradingSwapRate.TENOR, BusinessDayConv.MODIFIED);
                        // RATE is nullable: a row with no rate makes v null, and v.Value below
                        // then throws InvalidOperationException.
                        double? v = tradingSwapRate.RATE  + curveShift.shift(d);

                        tenors.Add(d);
                        SimpleQuote simpleQuote = new SimpleQuote(v);
                        Handle<Quote> rate = new Handle<Quote>(simpleQuote);
                        rates.Add(rate);
                        rate_values.Add(v.Value);

                    }

                }
            }



            // The rates are read as zero rates, compounded annually. For example, 0.03 at two
            // years gives a discount factor of 1/1.03² ≈ 0.9426.
            InterpolatedZeroCurve<ConvexMonotone> yldCurve =
                    new InterpolatedZeroCurve<ConvexMonotone>(tenors, rate_values, dayCounter,
                                                              new ConvexMonotone(), Compounding.Compounded, Frequency.Annual, ReferenceDate_);
            return yldCurve;
        }

        /// <summary>
        /// This function return YieldTermStructure model of QLNet
        /// </summary>
        /// <returns></returns>
        public YieldTermStructure yieldCurve(ScenarioInfo scenarioInfo)
        {

            if (scenarioInfo == null)
            {
                // A null scenario is replaced by the null scenario (no shift).
                scenarioInfo = ScenarioInfo.NullScenario();
            }

            DayCounter dayCounter = new Actual365Fixed();
            List<Handle<Quote>> rates = new List<Handle<Quote>>();
            List<double> rate_values = new List<double>();
            List<Date> tenors = new List<Date>();

            {

                CalendarManager calendarManager = new CalendarManager(ReferenceDate_);

                foreach (clsHDAT_CURVEDATA_TB tradingSwapRate in ResultCuveData_)
                {
                    {
                        DateTime d = calendarManager.adjust(ReferenceDate_, tradingSwapRate.TENOR, BusinessDayConv.MODIFIED);
                        
                        // Unlike the other overload, the shift is keyed by year fraction. For
                        // example, 182 days gives t = 182/365 ≈ 0.4986.
                        double t = dayCounter.yearFraction(ReferenceDate_, d);
                        double? v = tradingSwapRate.RATE + scenarioInfo.shift(t);

                        tenors.Add(d);

                        SimpleQuote simpleQuote = new SimpleQuote(v);
                        Handle<Quote> rate = new Handle<Quote>(simpleQuote);
                        rates.Add(rate);

                        rate_values.Add(v.Value);
                    }

                }
            }



            InterpolatedZeroCurve<ConvexMonotone> yldCurve =
                    new InterpolatedZeroCurve<ConvexMonotone>(tenors, rate_values, dayCounter,
                                                              new ConvexMonotone(), Compounding.Compounded, Frequency.Annual, ReferenceDate_);
            return yldCurve;
        }

        /// <summary>
        /// Builds a [YIELDCURVE] section with NAME, CURVE_VALUE, CURVE_TENOR and
        /// CURVE_INTERPOLATION lines, each ending in ";". The values are the raw unshifted rates.
        /// </summary>
        public string build_paratxt()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendLine(@"[YIELDCURVE]");

            string seperator = ";";

            string tenorString = "";
            string valueString = "";

            foreach (clsHDAT_CURVEDATA_TB tradingSwapRate in ResultCuveData_)
            {
                tenorString += tradingSwapRate.TENOR + "|";
                valueString += tradingSwapRate.RATE + "|";
            }


            // A 120Y point repeating the last rate keeps the curve flat beyond its last tenor. For
            // example, tenors 1Y and 5Y at 0.02 and 0.03 give 1Y|5Y|120Y| and 0.02|0.03|0.03|. An
            // empty list makes the index -1 and throws ArgumentOutOfRangeException.
            tenorString += "120Y" + "|";
            valueString += ResultCuveData_[ResultCuveData_.Count - 1].RATE + "|";

            stringBuilder.AppendLine(@"NAME=" + Name_ + seperator);
            stringBuilder.AppendLine(@"CURVE_VALUE=" + valueString + seperator);
            stringBuilder.AppendLine(@"CURVE_TENOR=" + tenorString + seperator);
            stringBuilder.AppendLine(@"CURVE_INTERPOLATION=MONOTONICCUBICNATURALSPLINE" + seperator);

            return stringBuilder.ToString();
        }

        public static YieldCurve GetYieldCurve_DB(DateTime refereceDate, string curveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type type)
        {

            // Name_ stays unset, and any NoMarketDataExistException from the load reaches the
            // caller.
            YieldCurve result = new YieldCurve();

            result.loadCurveData(refereceDate, curveID, type);
            
            return result;
        }

        /// <summary>
        /// Max date로 로드하는 
        /// </summary>
        /// <param name="refereceDate"></param>
        /// <param name="curveID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static YieldCurve GetYieldCurveMaxDate_DB(DateTime refereceDate, string curveID, clsHDAT_CURVEDATA_TB.RATE_TYP_Type type)
        {
            YieldCurve result = new YieldCurve();
            // Same as GetYieldCurve_DB, but the rows come from the max-date query.
            result.loadCurveData_maxdate(refereceDate, curveID, type);

            return result;
        }


        public object Clone()
        {
            YieldCurve result = new YieldCurve();

            result.Name_ = Name_;
            // The time of day is dropped, so a clone's ReferenceDate_ can differ from the source
            // when the source holds a time part.
            result.ReferenceDate_ = ReferenceDate_.Date;
            // Clone is called on the DAO and on each row, so the copy's lists and DAO are separate
            // objects and can be changed without touching this curve.
            result.DAO_ = DAO_.Clone();
            foreach(var data in ResultCuveData_)
            {
                result.ResultCuveData_.Add(data.Clone());
            }

            return result;
        }

        public Control view()
        {
            // The viewer reads this curve directly, so rows must be loaded before view is called.
            QL_YieldTermStructureView viewer = new QL_YieldTermStructureView();
            viewer.read_yield(this);

            return viewer;
        }
    }
}
