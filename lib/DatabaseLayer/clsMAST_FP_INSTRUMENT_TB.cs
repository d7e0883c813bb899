/*
 * Maps MAST_FP_INSTRUMENT, the master row of each instrument with its kind code, amounts,
 * currency, dates, composite link and owning book. It offers deletion and re-booking of one
 * instrument, a list of the instruments alive on a date, and a lookup of a book's cash master in
 * one currency. The string date columns are compared directly with dt8 of a date, so their stored
 * format decides whether that ordering follows the calendar.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_FP_INSTRUMENT.</summary>
    public class clsMAST_FP_INSTRUMENT_TB : clsTB_Base<clsMAST_FP_INSTRUMENT_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_NM { get { return Get<string>(); } set { Set(value); } }
        public int FP_MASTER_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public double PRICE { get { return Get<double>(); } set { Set(value); } }
        public double QUANTITY { get { return Get<double>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public double FX_RATE { get { return Get<double>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        public string COMPOSITE_ID { get { return Get<string>(); } set { Set(value); } }
        public int COMPOSITE_TYP { get { return Get<int>(); } set { Set(value); } }
        public string BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string BOOKED_DT { get { return Get<string>(); } set { Set(value); } }
        public string CLOSED_DT { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Kind of instrument. Bond-like codes have three digits (IDGenerator pads them with "0").</summary>
        public enum FP_MASTER_TYP_Type
        {
            Bond = 100,
            Corporate_Bond = 110,
            CD = 120,
            FTP_DepositLoan = 800,
            QL_BarrierOption_europeanDownIn_call = 3010,
            QL_BarrierOption_europeanDownOut_call = 3020,
            FP_MASTER_3100_QL_UPOUTCALL = 3100,
            FP_MASTER_3110_QL_UPINCALL = 3110,
            FP_MASTER_3120_QL_DOWNOUTPUT = 3120,
            FP_MASTER_3130_QL_DOWNINPUT = 3130,
        }

        /// <summary>Deletes the master row of an instrument.</summary>
        public int DeleteInst(string instrumentID)
        {
            // Deletes by the argument, not by this object's INSTRUMENT_ID. The statement touches
            // this master table only.
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", instrumentID);
        }

        /// <summary>Moves this instrument (by INSTRUMENT_ID) to BOOK_CD.</summary>
        public int UpdateBook()
        {
            // INSTRUMENT_ID picks the row and BOOK_CD is the only column written, so set both on
            // this object before the call.
            return update_by(new[] { "INSTRUMENT_ID" }, new[] { "BOOK_CD" });
        }

        /// <summary>Instruments alive on the date: effective on or before it, not matured and not closed before it.</summary>
        public DataTable SelectAliveInstruments(DateTime refDate)
        {
            // The same @p0 serves all three tests, and every bound is inclusive. An instrument
            // maturing on the date, or closed on it, is still listed, and a null or empty
            // CLOSED_DT counts as open.
            return query("SELECT " + select_list() + " FROM " + TableName_
                         + " WHERE EFFECTIVE_DT <= @p0 AND MATURITY_DT >= @p0"
                         + " AND (CLOSED_DT IS NULL OR CLOSED_DT = '' OR CLOSED_DT >= @p0) ORDER BY INSTRUMENT_ID", dt8(refDate));
        }

        /// <summary>Cash master rows (FP_MASTER_TYP 7000) of the book in the currency.</summary>
        public DataTable SelectHasCurrency(string curr, string bookCD)
        {
            // Applies to one book and any currency the 7000 test that
            // clsMAST_BOOKINFO_TB.SelectBookNoKRWCash runs across all books for KRW.
            return query("SELECT " + select_list() + " FROM " + TableName_
                         + " WHERE FP_MASTER_TYP = 7000 AND CURR = @p0 AND BOOK_CD = @p1", curr, bookCD);
        }
    }
}
