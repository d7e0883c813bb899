/*
 * Row of table HITM_CASH_INSTOCK with queries over a book's cash: one delete keyed on the row's
 * own BOOK_CD and CURR, and two reads that sum CASHFLOW, NOTIONAL and CASHFLOW_DOMESTIC, one per
 * currency and one for a single currency. The reads take the book and currency as arguments, not
 * from the row's properties.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_CASH_INSTOCK.</summary>
    public class clsHITM_CASH_INSTOCK_TB : clsTB_Base<clsHITM_CASH_INSTOCK_TB>
    {
        public string CASH_MAST_ID { get { return Get<string>(); } set { Set(value); } }
        public string BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public string CASHFLOW_DT { get { return Get<string>(); } set { Set(value); } }
        public int CASHFLOW_TYP { get { return Get<int>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
        public int IN_OUT { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public double CASHFLOW { get { return Get<double>(); } set { Set(value); } }
        public double CASHFLOW_DOMESTIC { get { return Get<double>(); } set { Set(value); } }

        /// <summary>Deletes the cash rows of BOOK_CD in CURR.</summary>
        public int DeleteCurrency()
        {
            // BOOK_CD and CURR must be set on this object first; the parameters bind in order, @p0
            // to the book and @p1 to the currency.
            return execute("DELETE FROM " + TableName_ + " WHERE BOOK_CD = @p0 AND CURR = @p1", BOOK_CD, CURR);
        }

        /// <summary>Cash of the book summed per currency (CURR, CASHFLOW, NOTIONAL, CASHFLOW_DOMESTIC).</summary>
        public DataTable SelectCashesInEachBook(string bookCD)
        {
            // Returns one row per currency the book holds, and none for a book with no rows; the
            // quoted aliases keep the upper-case names that PostgreSQL would otherwise fold to
            // lower case.
            return query("SELECT CURR AS \"CURR\", SUM(CASHFLOW) AS \"CASHFLOW\", SUM(NOTIONAL) AS \"NOTIONAL\","
                         + " SUM(CASHFLOW_DOMESTIC) AS \"CASHFLOW_DOMESTIC\" FROM " + TableName_
                         + " WHERE BOOK_CD = @p0 GROUP BY CURR ORDER BY CURR", bookCD);
        }

        /// <summary>Cash of the book in one currency, summed (one row: CASHFLOW, NOTIONAL, CASHFLOW_DOMESTIC).</summary>
        public DataTable SelectCashSumInBook(string bookCD, string curr)
        {
            // Without HAVING, an aggregate over no matching rows still returns one row of NULL
            // sums; HAVING COUNT(*) > 0 makes it return no row instead.
            return query("SELECT SUM(CASHFLOW) AS \"CASHFLOW\", SUM(NOTIONAL) AS \"NOTIONAL\", SUM(CASHFLOW_DOMESTIC) AS \"CASHFLOW_DOMESTIC\""
                         + " FROM " + TableName_ + " WHERE BOOK_CD = @p0 AND CURR = @p1 HAVING COUNT(*) > 0", bookCD, curr);
        }
    }
}
