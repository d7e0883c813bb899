/*
 * Removes stored calculation output for one instrument from four tables: Greek results, cash-flow
 * results, partial-rho results and positions. delete_inst_result clears the instrument for every
 * date, while the delete_inst_date_result pair clears a single reference date. The DateTime
 * overload formats the date and hands off to the string overload.
 */
using System;
using DatabaseLayer;

namespace InsuranceHedge
{
    public class Instrument_result
    {
      public Instrument_result()
      {
      }
      
      public void delete_inst_result(string instID)
      {
          clsHITM_FP_GREEKRESULT_TB gr = new clsHITM_FP_GREEKRESULT_TB();
          gr.DeleteInst(instID);

          clsHITM_FP_CASHFLOWRESULT_TB cfr = new clsHITM_FP_CASHFLOWRESULT_TB();
          cfr.DeleteInst(instID);

          clsHITM_FP_PARTIALRHO_RESULT_TB pr = new clsHITM_FP_PARTIALRHO_RESULT_TB();
          pr.DeleteInst(instID);

          clsHITM_FP_POSITION_TB pos = new clsHITM_FP_POSITION_TB();
          pos.DeleteInst(instID);
      }

      public void delete_inst_date_result(DateTime refDate, string instID)
      {
          // The string overload expects the eight-digit year-month-day form that this produces, so
          // callers passing a string must use the same format.
          string refDateStr = refDate.ToString("yyyyMMdd");
          delete_inst_date_result(refDateStr, instID);
      }
    
      public void delete_inst_date_result(string refDateStr, string instID)
      {
          clsHITM_FP_GREEKRESULT_TB gr = new clsHITM_FP_GREEKRESULT_TB();
          gr.DeleteInstDate(refDateStr, instID);

          clsHITM_FP_CASHFLOWRESULT_TB cfr = new clsHITM_FP_CASHFLOWRESULT_TB();
          cfr.DeleteInstDate(refDateStr, instID);

          clsHITM_FP_PARTIALRHO_RESULT_TB pr = new clsHITM_FP_PARTIALRHO_RESULT_TB();
          pr.DeleteInstDate(refDateStr, instID);

          clsHITM_FP_POSITION_TB pos = new clsHITM_FP_POSITION_TB();
          pos.DeleteInstDate(refDateStr, instID);
      }
    }
}
