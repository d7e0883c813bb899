using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HDAT_MARKETDATA.</summary>
    public class clsHDAT_MARKETDATA_TB : clsTB_Base<clsHDAT_MARKETDATA_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public double LAST { get { return Get<double>(); } set { Set(value); } }

        /// <summary>Newest REF_DT (yyyyMMdd), or "" when the table is empty.</summary>
        public string SelectMaxDateSelect()
        {
            DataTable dt = query("SELECT MAX(REF_DT) AS \"REF_DT\" FROM " + TableName_);
            return dt.Rows[0][0] == DBNull.Value ? "" : (string)dt.Rows[0][0];
        }

        /// <summary>Index codes that have data on the date (one column INDEX_CD).</summary>
        public DataTable SelectIndexListSelect(DateTime refDate)
        {
            return query("SELECT DISTINCT INDEX_CD AS \"INDEX_CD\" FROM " + TableName_ + " WHERE REF_DT = @p0 ORDER BY 1", dt8(refDate));
        }
    }
}
