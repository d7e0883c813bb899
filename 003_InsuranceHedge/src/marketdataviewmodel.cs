/*
 * Reads index and yield-curve market data through the DatabaseLayer table classes and shapes it
 * into lists that MarketDataView binds to. index_list_load and curve_list_load fill IndexList_ and
 * YieldCurveList_ with names returned for each table's newest date. A name's history is fetched
 * only when load_db is called on that entry. MarketData is the common base, so the view can hold
 * either kind and record a chosen row through SelectedData_. Each load clears its target list
 * first, so repeated calls replace its contents rather than append to them.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;

namespace InsuranceHedge
{    
    public class MarketDataViewModel
    {
        /// <summary>
        /// Rate is an alias with the same underlying value as Index, so the two compare equal.
        /// </summary>
        public enum Type { Index, Curve, All, Rate = Index }

        public MarketDataViewModel()
        {
            YieldCurveList_ = new List<CurveData>();
            IndexList_      = new List<IndexData>();
        }

        public List<IndexData> IndexList_ { get; set; }
        public List<CurveData> YieldCurveList_ { get; set; }
        public abstract class MarketData
        {
            public string Name_ { get; set; }
            /// <summary>
            /// This is typed as the base Data, so it holds either an IndexData.ThisData or a
            /// CurveData.ThisData.
            /// </summary>
            public Data SelectedData_ { get; set; }

            public abstract class Data
            {
                public string RefDate_ { get; set; }
            }

            /// <summary>
            /// The view calls this on the previously loaded series before loading another, so only
            /// one series keeps its rows.
            /// </summary>
            public abstract void clear();
        }
        public class CurveData : MarketData
        {
            public CurveData()
            {
                DataList_ = new List<ThisData>();
                Tenors_ = new List<string>();
            }

            public List<String> Tenors_ { get; set; }
            public List<ThisData> DataList_ { get; set; }

            /// <summary>
            /// Runs one query for the dates and one for the tenor names, then one more query per
            /// date for that date's values. The number of queries therefore grows with the number
            /// of dates. It clears first because both Tenors_ and DataList_ are appended to.
            /// </summary>
            public void load_db()
            {
                clear();
                clsHDAT_CURVEDATA_TB clsHDAT_CURVEDATA_TB = new clsHDAT_CURVEDATA_TB();
                clsHDAT_CURVEDATA_TB.CURVE_CD = Name_;

                DataTable DATES = clsHDAT_CURVEDATA_TB.SelectDates(Name_);

                DataTable NAMES = clsHDAT_CURVEDATA_TB.SelectTenorDef(Name_);
                foreach (DataRow row in NAMES.Select())
                {
                    // Column 0 is cast to string. These names become the view's column headers,
                    // matched by position to Values_.
                    Tenors_.Add((string)row[0]);
                }

                //rate
                foreach (DataRow row in DATES.Select())
                {
                    ThisData td = new ThisData();
                    td.RefDate_ = (string)row[0];
                    // One table object is reused for every date. REF_DT and RATE_TYP are
                    // reassigned on it before each Select call.
                    clsHDAT_CURVEDATA_TB.REF_DT = (string)row[0];
                    clsHDAT_CURVEDATA_TB.RATE_TYP = 0; //rate
                    DataTable TENORS = clsHDAT_CURVEDATA_TB.Select("order by TENOR_SEQ");
                    foreach (DataRow row1 in TENORS.Select())
                    {
                        // Column 5 is cast to double, so a value of another type throws
                        // InvalidCastException. Position i in Values_ is meant to match
                        // Tenors_[i], which relies on both being in TENOR_SEQ order.
                        td.Values_.Add((double)row1[5]);
                    }

                    DataList_.Add(td);
                }
            }
            /// <summary>
            /// Tenors_ is cleared too, since load_db appends tenor names on every load.
            /// </summary>
            public override void clear()
            {
                DataList_.Clear();
                Tenors_.Clear();
            }
            public class ThisData : MarketData.Data
            {
                public ThisData()
                {
                    Values_ = new List<double>();
                }
                public List<double> Values_ { get; set; }
            }
        }

        public class IndexData : MarketData
        {
            public IndexData()
            {
                DataList_ = new List<ThisData>();
            }

            public List<ThisData> DataList_ { get; set; }

            /// <summary>
            /// Column 0 becomes RefDate_ and column 2 becomes Value_, each cast directly, so a
            /// different column type throws.
            /// </summary>
            public void load_db()
            {
                DataList_.Clear();
                clsHDAT_MARKETDATA_TB indexData = new clsHDAT_MARKETDATA_TB();
                indexData.INDEX_CD = Name_;
                DataTable dt = indexData.Select();

                DataView DataView1 = dt.DefaultView;
                DataView1.Sort = "REF_DT ASC";

                // ToTable copies the rows in the view's sorted order. Iterating dt directly would
                // ignore the REF_DT sort.
                foreach (DataRow row in DataView1.ToTable().Select())
                {
                    ThisData td = new ThisData();
                    td.RefDate_ = (string)row[0];
                    td.Value_ = (double)row[2];
                    DataList_.Add(td);
                }
            }
            public override void clear()
            {
                DataList_.Clear();
            }
            public class ThisData : MarketData.Data
            {
                public double Value_ { get; set; }
            }
        }

        public int index_list_load()
        {
            IndexList_.Clear();
            DatabaseLayer.clsHDAT_MARKETDATA_TB clsHDAT_MARKETDATA_TB = new DatabaseLayer.clsHDAT_MARKETDATA_TB();
            string maxdate = clsHDAT_MARKETDATA_TB.SelectMaxDateSelect();
            // An empty string from SelectMaxDateSelect means no data. The list has already been
            // cleared, so it stays empty and 0 is returned.
            if (maxdate == "")
            {
                return 0;
            }
            DataTable maxDates = clsHDAT_MARKETDATA_TB.SelectIndexListSelect(ConvertingTool.ToDateTime(maxdate));
            // Column 0 of each returned row is taken as the name. No history is loaded here.
            foreach (DataRow row in maxDates.Select())
            {
                IndexData IndexData = new IndexData();
                IndexData.Name_ = (string)row[0];
                IndexList_.Add(IndexData);
            }
            // The count is added to the curve count for the view's status label.
            return IndexList_.Count;
        }

        public int curve_list_load()
        {
            YieldCurveList_.Clear();
            DatabaseLayer.clsHDAT_CURVEDATA_TB clsHDAT_CURVEDATA_TB = new DatabaseLayer.clsHDAT_CURVEDATA_TB();
            string maxdate = clsHDAT_CURVEDATA_TB.SelectMaxDateSelect();
            // This follows the same pattern as index_list_load, using the curve table.
            if (maxdate == "")
            {
                return 0;
            }
            DataTable maxDates = clsHDAT_CURVEDATA_TB.SelectCurveListSelect(ConvertingTool.ToDateTime(maxdate));
            foreach (DataRow row in maxDates.Select())
            {
                CurveData curveData = new CurveData();
                curveData.Name_ = (string)row[0];
                YieldCurveList_.Add(curveData);
            }
            return YieldCurveList_.Count;
        }

        /// <summary>
        /// Returns the later of the newest curve date and the newest index date. This is the date
        /// shown in the Last Date picker. An empty table has no date ("" from SelectMaxDateSelect):
        /// it is left out, and with both empty the result is null.
        /// </summary>
        public DateTime? lastDate()
        {
            DatabaseLayer.clsHDAT_CURVEDATA_TB clsHDAT_CURVEDATA_TB = new DatabaseLayer.clsHDAT_CURVEDATA_TB();
            DatabaseLayer.clsHDAT_MARKETDATA_TB clsHDAT_MARKETDATA_TB = new DatabaseLayer.clsHDAT_MARKETDATA_TB();
            string yieldStr = clsHDAT_CURVEDATA_TB.SelectMaxDateSelect();
            string indexStr = clsHDAT_MARKETDATA_TB.SelectMaxDateSelect();
            DateTime? yield = yieldStr == "" ? (DateTime?)null : ConvertingTool.ToDateTime(yieldStr);
            DateTime? index = indexStr == "" ? (DateTime?)null : ConvertingTool.ToDateTime(indexStr);
            // For example, if the curve table is empty and the index table has a date, the index
            // date is returned unchanged.
            if (yield == null) return index;
            if (index == null) return yield;
            return yield > index ? yield : index;
        }
    }
}
