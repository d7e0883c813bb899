/*
 * Models one currency's cash held in a book. CurrencyCashBooking creates and stores the master
 * row, whose ID carries the currency code in characters 2 to 4, and loadDetail reads the currency
 * back from those characters. calculate sums the book's cash-instock cash flows for the currency
 * and inserts them as one result row next to the day's FX rate. build_cashPosition writes position
 * rows from the per-currency sums. baseDAO_ must hold the master row, with its book code and
 * instrument ID, before calculate, delete_instrument or build_cashPosition run.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InsuranceHedge
{
    public class CurrencyCash : Financial_instrument
    {
        public string Currency_; //USD, KRW..
        public double Amount_;

        public enum CurrencyType
        {
            KRW = 1,
            USD = 2,
            JPY = 3,
            HKD = 4
        }

        /// <summary>
        /// The match is exact and case-sensitive. Any other string, including a lowercase code or
        /// null, falls through to KRW instead of throwing.
        /// </summary>
        public static CurrencyType parseEnum(string currency)
        {
            if (currency == "KRW")
                return CurrencyType.KRW;
            else if (currency == "USD")
                return CurrencyType.USD;
            else if (currency == "JPY")
                return CurrencyType.JPY;
            else return CurrencyType.KRW;
        }

        /// <summary>
        /// Currency_ must be set before the object goes to IDGenerator.getNewInstrumentID, which
        /// reads it to build Money_Cash IDs.
        /// </summary>
        public CurrencyCash(string currency = "KRW")
        {
            this.InstrumentType_ = InstrumentType.Money_Cash;
            Currency_ = currency;
        }
        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
            clsHDAT_MARKETDATA_TB md = new clsHDAT_MARKETDATA_TB();
            string refDate = calcDate.ToString("yyyyMMdd");
            md.REF_DT = refDate;
            md.INDEX_CD = this.Currency_;
            // KRW needs no lookup and keeps the rate 1.0. Any other currency needs a market-data
            // row keyed by date and currency code, and its LAST value becomes the rate; without
            // that row calculate throws before writing anything.
            double currencyFXRATE = 1.0;
            int count;

            if (this.Currency_ != "KRW")
            {
                count = md.SelectOwn();
                if (count == 0) throw new Exception("market data does not exist : " + refDate + " " + md.INDEX_CD);
                currencyFXRATE = md.LAST;
            }

            clsHITM_CASH_INSTOCK_TB cis = new clsHITM_CASH_INSTOCK_TB();
            cis.BOOK_CD = this.baseDAO_.BOOK_CD;
            cis.CURR = this.Currency_;
            // This is the plain sum of CASHFLOW over every cash-instock row for the book and
            // currency, not multiplied by currencyFXRATE; e.g. rows of 100 and -30 give 70.
            double KRW = 0;

            DataTable dt = cis.Select();
            foreach (DataRow dr in dt.Select())
            {
                clsHITM_CASH_INSTOCK_TB cis_el = clsHITM_CASH_INSTOCK_TB.Create(dr);
                KRW += cis_el.CASHFLOW;
            }
            clsHITM_FP_GREEKRESULT_TB result = new clsHITM_FP_GREEKRESULT_TB();
            // The ID is 'R' + yyMMdd + instrument ID + '9', so it is the same on every run for
            // this instrument and date.
            result.FP_GREEKRESULT_ID = IDGenerator.getNewGreekResultID(this.baseDAO_.INSTRUMENT_ID, refDate);
            result.CALC_DT = refDate;
            result.SEQ = 1;
            result.INSTRUMENT_ID = this.baseDAO_.INSTRUMENT_ID;
            result.INSTRUMENT_TYP = this.baseDAO_.FP_MASTER_TYP;
            result.UNDERLYING_ID = this.Currency_;
            result.UNDERLYING_VALUE = currencyFXRATE;
            result.DELTA = 0;
            result.CALC_PRICE = KRW;
            result.CALCULATED_FLAG = 1;
            result.CALCULATED_TIME = System.DateTime.Now.ToString("HHmmss");
            result.CALCULATE_TYP = 1000;
            result.Insert();
        }

        public override void loadDetail(string inst_cd)
        {
            // Cash instrument IDs are 'KR' + currency + four base-36 digits + '789', e.g.
            // KRUSD0000789, so characters 2 to 4 hold the currency.
            Currency_ = inst_cd.Substring(2, 3);
        }

        public override void loadCashflow()
        {
        }

        public override void delete_instrument()
        {
            DatabaseLayer.clsHITM_CASH_INSTOCK_TB cashInstock = new DatabaseLayer.clsHITM_CASH_INSTOCK_TB();
            cashInstock.BOOK_CD = this.baseDAO_.BOOK_CD;
            cashInstock.CURR = this.Currency_;
            // Only non-KRW cash is removed; for KRW neither the master row nor the cash-instock
            // rows are touched. A deleted-row count other than exactly one throws.
            if (this.Currency_ != "KRW")
            {
                this.baseDAO_.DeleteInst(this.baseDAO_.INSTRUMENT_ID);
                int count = cashInstock.DeleteCurrency();
                if (count != 1) throw new Exception("delete fail : " + Currency_);
            }
        }

        public override void underlyingList(List<string> unders)
        {
            unders.Add(Currency_);
        }

        public static CurrencyCash CurrencyCashBooking(string currency, string book_cd, DateTime bookOpenDate)
        {
            DatabaseLayer.clsMAST_FP_INSTRUMENT_TB masterDAO = new DatabaseLayer.clsMAST_FP_INSTRUMENT_TB();
            CurrencyCash cash = new CurrencyCash(currency);
            // cash already carries the currency, which getNewInstrumentID needs for the KR +
            // currency + counter layout.
            masterDAO.INSTRUMENT_ID = IDGenerator.getNewInstrumentID(Financial_instrument.InstrumentType.Money_Cash, bookOpenDate, cash);
            masterDAO.INSTRUMENT_NM = currency.ToUpper() + " Cash";
            masterDAO.FP_MASTER_TYP = 7000;
            masterDAO.NOTIONAL = 0;
            masterDAO.PRICE = 0.0;
            masterDAO.QUANTITY = 0.0;
            masterDAO.CURR = currency;
            masterDAO.FX_RATE = 1.0;
            masterDAO.EFFECTIVE_DT = bookOpenDate.ToString("yyyyMMdd");
            masterDAO.MATURITY_DT = "20991231";
            masterDAO.COMPOSITE_ID = "";
            masterDAO.COMPOSITE_TYP = 0;
            masterDAO.BOOK_CD = book_cd;
            masterDAO.BOOKED_DT = bookOpenDate.ToString("yyyyMMdd");
            masterDAO.CLOSED_DT = "20991231";

            // baseDAO_ is attached before Insert, so the returned object refers to the stored
            // master row.
            cash.baseDAO_ = masterDAO;
            masterDAO.Insert();

            return cash;
        }

        /// <summary>
        /// Writes the position row of this cash master: the book's cash summed in its currency.
        /// </summary>
        public void build_cashPosition(DateTime refDate)
        {
            clsHITM_CASH_INSTOCK_TB cis = new clsHITM_CASH_INSTOCK_TB();

            // One position row is inserted per returned sum row. The same position object is
            // reused, and its ID depends only on the instrument and the date.
            DataTable dt = cis.SelectCashSumInBook(this.baseDAO_.BOOK_CD, this.Currency_);
            clsHITM_FP_POSITION_TB position = new clsHITM_FP_POSITION_TB();
            clsHITM_CASH_INSTOCK_TB cash;
            foreach (DataRow dr in dt.Select())
            {
                cash = clsHITM_CASH_INSTOCK_TB.Create(dr);

                position.POSITION_ID = IDGenerator.getNewPositionID(baseDAO_.INSTRUMENT_ID, refDate.ToString("yyyyMMdd"));
                position.FP_MASTER_TYP = this.baseDAO_.FP_MASTER_TYP;
                position.POSITION_DT = refDate.ToString("yyyyMMdd");
                position.BOOK_CD = this.baseDAO_.BOOK_CD;
                position.INSTRUMENT_ID = this.baseDAO_.INSTRUMENT_ID;
                // Quantity and notional take the currency amount and ACCOUNT_AMT takes the
                // domestic amount; every evaluation and P&L field is zero.
                position.INSTRUMENT_QNT = cash.CASHFLOW;
                position.EVAL_CURR = this.Currency_;
                position.CURR_RATE = 1;
                position.NOTIONAL_AMT = cash.CASHFLOW;
                position.ACCOUNT_AMT = cash.CASHFLOW_DOMESTIC;
                position.ACCOUNT_UNIT = 0;
                position.ACCOUNT_INDEX = 0;
                position.EVAL_AMT = 0;
                position.EVAL_PRICE = 0;
                position.EVAL_ACCOUNT_PL = 0;
                position.TRADE_PROFIT = 0;
                position.TRADE_LOSS = 0;
                position.TRADE_TOTAL = 0;
                position.TRANSACTION_FEE = 0;
                position.ETC_PL = 0;
                position.TOTAL_ACCOUNT_PL = 0;
                position.DAILY_EVAL_PL = 0;
                position.DAILY_TOTAL_PL = 0;

                position.Insert();
            }

        }
        public override void delete_result(string calcDateStr, string instID)
        {
            clsHITM_FP_GREEKRESULT_TB result = new clsHITM_FP_GREEKRESULT_TB();
            // Removes the stored results for this date and instrument. Cash calculate inserts a
            // fresh row, so nothing needs to be put back.
            result.CALC_DT = calcDateStr;
            result.DeleteDate(instID);
        }

        /// <summary>
        /// Cash has no detail table: only the master row is booked.
        /// </summary>
        public override void bookingMaster(DateTime bookingDate, string book_cd)
        {
            fpMasterBaseBooking(bookingDate, book_cd);
        }

        /// <summary>
        /// Cash has no stored cash-flow results to load.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
        }

        public override void setParameter(DateTime refDate)
        {
        }

        /// <summary>
        /// Cash has no detail view; callers that show the view must handle null.
        /// </summary>
        public override System.Windows.Controls.Control view(bool isBooked = false)
        {
            return null;
        }
    }
}
