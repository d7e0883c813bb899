/*
 * Keeps an in-memory list of instruments and runs bulk steps over it. loadInstrument empties the
 * list and refills it from every row of the swap master table, building each as a
 * VanillaIRS_instrument and loading its cash flows. Both calculatePrice and makeEmptyResult start
 * from that reload. addFinancialMaster books a single instrument and then prepares its empty
 * results, in that order.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InsuranceHedge
{
    public class FinancialMasterManager
    {
        public List<Financial_instrument> Financial_instrumentList_;

        public FinancialMasterManager()
        {
            Financial_instrumentList_ = new List<Financial_instrument>();
        }

        public bool isExist(Financial_instrument financial_instrument)
        {
            // Returns true for any argument; no lookup is made.
            return true;
        }

        public void addFinancialMaster(Financial_instrument fi, System.DateTime BookingDate, string book_cd)
        {
            fi.bookingMaster(BookingDate, book_cd);
            fi.build_emptyResult(BookingDate);
        }

        public void loadInstrument()
        {
            Financial_instrumentList_.Clear();
            DatabaseLayer.clsMAST_SWAP_TB swapDAO = new DatabaseLayer.clsMAST_SWAP_TB();
            DataTable dt = swapDAO.Select();

            foreach (DataRow dr in dt.Select())
            {
                VanillaIRS_instrument instrument = new VanillaIRS_instrument();
                instrument.SwapDAO_ = DatabaseLayer.clsMAST_SWAP_TB.Create(dr);
                instrument.loadCashflow();
                Financial_instrumentList_.Add(instrument);
            }
        }

        public void calculatePrice(DateTime calcDate)
        {
            this.loadInstrument();
        }

        public void makeEmptyResult(DateTime calcDate)
        {
            // One result object is filled once with zeroes and a fixed ID. Only INSTRUMENT_ID and
            // INSTRUMENT_TYP change before each Insert, so one row is written per loaded
            // instrument.
            this.loadInstrument();

            clsHITM_FP_GREEKRESULT_TB result = new clsHITM_FP_GREEKRESULT_TB();

            result.FP_GREEKRESULT_ID = "testGreekResult_ID";
            result.CALC_DT = calcDate.ToString("yyyyMMdd");
            result.UNDERLYING_ID = "";
            result.UNDERLYING_VALUE = 0;
            result.SEQ = 0;
            result.DELTA = 0;
            result.GAMMA = 0;
            result.VEGA = 0;
            result.CALC_PRICE = 0;
            result.CALCULATED_FLAG = 0;
            result.CALCULATED_TIME = "";
            result.CALCULATE_TYP = 0;

            foreach (Financial_instrument financial_instrument in Financial_instrumentList_)
            {
                result.INSTRUMENT_ID = financial_instrument.baseDAO_.INSTRUMENT_ID;
                result.INSTRUMENT_TYP = Convert.ToInt32(financial_instrument.InstrumentType_);

                result.Insert();
            }
        }

        public static System.Windows.Controls.Control view(Financial_instrument fi)
        {
            // Passes false, so the view is asked for in its unbooked form. CurrencyCash and
            // Ftp_DepositLoan return null.
            return fi.view(false);
        }
    }
}
