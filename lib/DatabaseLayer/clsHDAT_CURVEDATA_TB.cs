using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HDAT_CURVEDATA.</summary>
    public class clsHDAT_CURVEDATA_TB : clsTB_Base<clsHDAT_CURVEDATA_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string CURVE_CD { get { return Get<string>(); } set { Set(value); } }
        public int RATE_TYP { get { return Get<int>(); } set { Set(value); } }
        public int TENOR_SEQ { get { return Get<int>(); } set { Set(value); } }
        public string TENOR { get { return Get<string>(); } set { Set(value); } }
        public double? RATE { get { return Get<double?>(); } set { Set(value); } }

        /// <summary>Kind of rate in RATE_TYP; 0 is the plain market rate.</summary>
        public enum RATE_TYP_Type
        {
            MarketDataAsset = 0,
            EXT_OTC = 1,
            FORWARD_RATE = 2,
        }

        /// <summary>Newest REF_DT (yyyyMMdd), or "" when the table is empty.</summary>
        public string SelectMaxDateSelect()
        {
            DataTable dt = query("SELECT MAX(REF_DT) AS \"REF_DT\" FROM " + TableName_);
            return dt.Rows[0][0] == DBNull.Value ? "" : (string)dt.Rows[0][0];
        }

        /// <summary>Curve codes that have data on the date (one column CURVE_CD).</summary>
        public DataTable SelectCurveListSelect(DateTime refDate)
        {
            return query("SELECT DISTINCT CURVE_CD AS \"CURVE_CD\" FROM " + TableName_ + " WHERE REF_DT = @p0 ORDER BY 1", dt8(refDate));
        }

        /// <summary>Dates (yyyyMMdd) on which the curve has market rates (RATE_TYP 0, the rows the
        /// view loads), oldest first (one column REF_DT).</summary>
        public DataTable SelectDates(string curveCD)
        {
            return query("SELECT DISTINCT REF_DT AS \"REF_DT\" FROM " + TableName_ + " WHERE CURVE_CD = @p0 AND RATE_TYP = @p1 ORDER BY 1",
                         curveCD, (int)RATE_TYP_Type.MarketDataAsset);
        }

        /// <summary>The tenors of the curve's market rates (RATE_TYP 0) in TENOR_SEQ order (one column TENOR).</summary>
        public DataTable SelectTenorDef(string curveCD)
        {
            return query("SELECT TENOR AS \"TENOR\" FROM " + TableName_ + " WHERE CURVE_CD = @p0 AND RATE_TYP = @p1"
                         + " GROUP BY TENOR_SEQ, TENOR ORDER BY TENOR_SEQ", curveCD, (int)RATE_TYP_Type.MarketDataAsset);
        }

        /// <summary>The rows of the curve on its latest date on or before refDate, in TENOR_SEQ order.</summary>
        public DataTable SelectMaxDateCurveSelect(DateTime refDate, string curveID, RATE_TYP_Type type)
        {
            return query("SELECT " + select_list() + " FROM " + TableName_
                         + " WHERE CURVE_CD = @p0 AND RATE_TYP = @p1 AND REF_DT = (SELECT MAX(REF_DT) FROM " + TableName_
                         + " WHERE CURVE_CD = @p0 AND RATE_TYP = @p1 AND REF_DT <= @p2) ORDER BY TENOR_SEQ",
                         curveID, (int)type, dt8(refDate));
        }
    }
}
