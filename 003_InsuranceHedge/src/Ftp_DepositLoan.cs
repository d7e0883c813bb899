/*
 * Represents a deposit or loan priced at an internal FTP rate. It is held as two rows sharing one
 * instrument ID: the common master in baseDAO_ and the detail row in DAO_. CreateFixedDepositLoan
 * fills both in memory, bookingMaster stores the master and then the detail, and loadDetail reads
 * the detail back by ID. calculate needs a stored position row for the date and writes the
 * notional and rate into that date's existing result row.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class Ftp_DepositLoan : Financial_instrument
    {
        public DatabaseLayer.clsMAST_FTP_DEPOSITELOAN_TB DAO_;

        public Ftp_DepositLoan()
        {
            DAO_ = new clsMAST_FTP_DEPOSITELOAN_TB();
            this.InstrumentType_ = InstrumentType.DepositLoan;
        }
        public override void calculate(System.DateTime calcDate, FP_Parameter fp_parameter)
        {
            string cDate = calcDate.ToString("yyyyMMdd");
            clsHITM_FP_POSITION_TB position = new clsHITM_FP_POSITION_TB();
            position.INSTRUMENT_ID = baseDAO_.INSTRUMENT_ID;
            position.POSITION_DT = cDate;
            // This only checks that a position exists for the date. Without one, calculate throws
            // before touching results.
            int count = position.SelectOwn();
            if (count == 0) throw new Exception("position load fail : " + cDate + " " + position.INSTRUMENT_ID);

            double num = position.ACCOUNT_INDEX;

            clsHITM_FP_GREEKRESULT_TB result = new clsHITM_FP_GREEKRESULT_TB();
            result.CALC_DT = cDate;
            result.INSTRUMENT_ID = baseDAO_.INSTRUMENT_ID;
            result.UNDERLYING_ID = "FTP";
            // The rate comes from DAO_, so loadDetail or CreateFixedDepositLoan must have filled
            // the detail row first; otherwise the fresh detail object's values are written.
            result.UNDERLYING_VALUE = DAO_.INDEX_RATE;


            DateTime maturity = ConvertingTool.ToDateTime("21991231");
            double elapsedTime = (maturity - calcDate).TotalDays / 365.0;


            result.DELTA = 0;
            // The price is the notional itself with no discounting; e.g. a notional of 1,000,000
            // is stored as 1,000,000.
            result.CALC_PRICE = DAO_.NOTIONAL;
            result.CALCULATED_FLAG = 1;
            result.CALCULATED_TIME = System.DateTime.Now.ToString("HHmmss");
            result.CALCULATE_TYP = 1000;
            // This is an update, not an Insert, and no result ID or SEQ is set. The row for this
            // date and instrument must already exist.
            result.UpdateDateResult();
        }

        public override void bookingMaster(System.DateTime bookingDate, string book_cd)
        {
            fpMasterBaseBooking(bookingDate, book_cd);
            // If the detail insert fails, the master row just stored is deleted before throwing,
            // so no master is left without its detail.
            if (!DAO_.Insert())
            {
                this.baseDAO_.DeleteInst(this.baseDAO_.INSTRUMENT_ID);
                throw new Exception("booking fail : " + this.baseDAO_.INSTRUMENT_ID);
            }
        }

        public override void loadDetail(string inst_cd)
        {
            // inst_cd is the full instrument ID. SelectOwn fills DAO_ from the matching row, and
            // zero matches throws.
            DAO_.INSTRUMENT_ID = inst_cd;
            int count = DAO_.SelectOwn();
            if (count == 0) throw new System.Exception("detail master information does not exist : " + inst_cd);
        }

        public override void loadCashflow()
        {
        }

        public override void delete_instrument()
        {
            // The master row is deleted first, then the detail. A detail delete count other than
            // exactly one throws.
            this.baseDAO_.DeleteInst(this.baseDAO_.INSTRUMENT_ID);
            int count = DAO_.DeleteID();
            if (count != 1) throw new Exception("delete fail : " + this.baseDAO_.INSTRUMENT_ID);
        }

        public override void underlyingList(List<string> unders)
        {
            // This is the same underlying code that calculate writes as UNDERLYING_ID.
            unders.Add("FTP");
        }

        /// <summary>
        /// calculate only updates the result row, so the cleared date gets its empty rows back.
        /// </summary>
        public override void delete_result(string calcDateStr, string instID)
        {
            reset_result(calcDateStr, instID);
        }

        /// <summary>
        /// A deposit or loan has no stored cash-flow results to load.
        /// </summary>
        public override void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
        }

        public override void setParameter(DateTime refDate)
        {
        }

        /// <summary>
        /// There is no detail view for this type; callers that show the view must handle null.
        /// </summary>
        public override System.Windows.Controls.Control view(bool isBooked = false)
        {
            return null;
        }

        /// <summary>
        /// depositLoanFlag true stores type 1, false stores -1; rate goes into both PRICE and
        /// INDEX_RATE. The ID counter is the next free one for the effective month. BOOKED_DT stays
        /// empty until bookingMaster.
        /// </summary>
        public static Ftp_DepositLoan CreateFixedDepositLoan(long notional,System.DateTime effective, string currency, bool depositLoanFlag, double rate)
        {
            Ftp_DepositLoan instrument = new Ftp_DepositLoan();
            // The ID is 'KRL0' + year letter + month character + three base-36 digits + '789';
            // e.g. effective year 2024, month 11, with no prior match gives KRL0JB000789.
            string id = IDGenerator.getNewInstrumentID(instrument.InstrumentType_, effective,instrument);

            //Master
            instrument.baseDAO_.INSTRUMENT_ID = id;
            instrument.baseDAO_.INSTRUMENT_NM = "FTP_DepositLoan";
            instrument.baseDAO_.FP_MASTER_TYP = (int)DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FTP_DepositLoan;
            instrument.baseDAO_.NOTIONAL = notional;
            instrument.baseDAO_.PRICE = rate;
            instrument.baseDAO_.QUANTITY = 1;
            instrument.baseDAO_.CURR = currency;
            instrument.baseDAO_.FX_RATE = 1.0;
            instrument.baseDAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            instrument.baseDAO_.MATURITY_DT = "20991231";
            instrument.baseDAO_.COMPOSITE_ID = "";
            instrument.baseDAO_.COMPOSITE_TYP = 0;
            instrument.baseDAO_.BOOKED_DT = "";
            instrument.baseDAO_.CLOSED_DT = "20991231";
            // detail
            instrument.DAO_.INSTRUMENT_ID = id; //인스트루먼트 고유 넘버
            // The detail type copies the master type, so both rows name FTP_DepositLoan.
            instrument.DAO_.INSTRUMENT_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            instrument.DAO_.NOTIONAL = notional;
            instrument.DAO_.QUANTITY = 1;
            instrument.DAO_.CURR = currency;
            instrument.DAO_.DEPOSITELOAN_TYP = depositLoanFlag ? 1 : -1;
            instrument.DAO_.INDEX_CD = "INTERNAL_FTP";
            instrument.DAO_.INDEX_RATE = rate;
            instrument.DAO_.SPREAD = 0.0;
            instrument.DAO_.EFFECTIVE_DT = effective.ToString("yyyyMMdd");
            instrument.DAO_.MATURITY_DT = "20991231";
            return instrument;
        }
    }
}
