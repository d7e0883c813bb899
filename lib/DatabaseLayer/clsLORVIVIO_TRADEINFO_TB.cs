/*
 * Maps one trade row of HITM_TRADEINFO, carrying the instrument, book, date and time, quantities,
 * amounts, fee and counterparty of a trade. It is the only table class in this document that names
 * its table explicitly. clsHITM_TRADEINFO_TB derives from it, so both types read and write the
 * same table. It defines no queries of its own, so all access goes through the base class.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_TRADEINFO.</summary>
    public class clsLORVIVIO_TRADEINFO_TB : clsTB_Base<clsLORVIVIO_TRADEINFO_TB>
    {
        /// <summary>
        /// Fixes the table name to HITM_TRADEINFO, which the class name does not carry.
        /// clsHITM_TRADEINFO_TB does not override this method, so it inherits the same name.
        /// </summary>
        protected override string table_name() { return "HITM_TRADEINFO"; }

        public string TRADE_ID { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string BOOK_CD { get { return Get<string>(); } set { Set(value); } }
        public string TRADE_DT { get { return Get<string>(); } set { Set(value); } }
        public string TRADE_TM { get { return Get<string>(); } set { Set(value); } }
        public int TRADE_SEQ { get { return Get<int>(); } set { Set(value); } }
        public int TRADE_TYP { get { return Get<int>(); } set { Set(value); } }
        public int FP_MASTER_TYP { get { return Get<int>(); } set { Set(value); } }
        public double TRADE_UNIT { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_MULTIPLIER { get { return Get<double>(); } set { Set(value); } }
        public string TRADE_CURR { get { return Get<string>(); } set { Set(value); } }
        public double CURR_RATE { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_INDEX { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_INDEXUNIT { get { return Get<double>(); } set { Set(value); } }
        /// <summary>
        /// BUY_SELL is a bare int, and no enum in this document names its values.
        /// </summary>
        public int BUY_SELL { get { return Get<int>(); } set { Set(value); } }
        public double TRADE_QNT { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_NOTIONAL_AMT { get { return Get<double>(); } set { Set(value); } }
        public double ACCOUNT_AMT { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_FEE { get { return Get<double>(); } set { Set(value); } }
        public double TRADE_PL { get { return Get<double>(); } set { Set(value); } }
        public string TRADE_FEE_PAYMENT_DT { get { return Get<string>(); } set { Set(value); } }
        public string COUNTER_ID { get { return Get<string>(); } set { Set(value); } }
        public int BOOKED_FLAG { get { return Get<int>(); } set { Set(value); } }
    }
}
