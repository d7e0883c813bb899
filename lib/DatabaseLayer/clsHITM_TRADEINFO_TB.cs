using System.Data;

namespace DatabaseLayer
{
    /// <summary>
    /// Table HITM_TRADEINFO under its table name. The trade classes build and read it under this name while
    /// TradeInfo.DAO_ holds it as clsLORVIVIO_TRADEINFO_TB: both names are one class over one table.
    /// </summary>
    public class clsHITM_TRADEINFO_TB : clsLORVIVIO_TRADEINFO_TB
    {
        public static new clsHITM_TRADEINFO_TB Create(DataRow row)
        {
            clsHITM_TRADEINFO_TB t = new clsHITM_TRADEINFO_TB();
            t.read_row(row);
            return t;
        }
    }
}
