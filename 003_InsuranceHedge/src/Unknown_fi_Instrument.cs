/*
 * Stands in as a financial instrument of unrecognised type. Every override does nothing, and view
 * returns null, so callers that show an instrument must handle a missing control.
 */
using DatabaseLayer;
using QLNet;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public class Unknown_fi_instrument : Financial_instrument
    {

        public Unknown_fi_instrument()
        {

        }

        public override void bookingMaster(DateTime bookingDate, string book_cd)
        {
        }

        public override void loadCashflow()
        {
        }

        public override Control view(bool isBooked)
        {
            return null;
        }

        public override void loadDetail(string inst_cd)
        {
        }

        public override void delete_instrument()
        {
        }

        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
        }

        public override void underlyingList(List<string> unders)
        {
        }

        public override void delete_result(string calcDateStr, string instID)
        {
        }

        public override void setParameter(DateTime refDate)
        {
        }

        public override void  result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
        }
        
    }
}
