/*
 * Hands calculations to an external batch step through database staging tables. Each staging
 * method clears a table and inserts the instrument text, then clears a second table and inserts a
 * second text, then sets the date and instrument ID on a BatchEXE runner and calls execute.
 * calculate stages parameter text and uses calcpara, while ql_calculate stages engine text and
 * uses qlcalcpara. batch_calculate stages nothing and sets only the date.
 */
using DatabaseLayer;
using System;

namespace InsuranceHedge
{
    // QuantLib 
    public class QL_Calculator
    {
        
        public static void calculate(DateTime calcDate, string instID, string inst_str, string para_str)
        {
            string calcDateStr = calcDate.ToString("yyyyMMdd");

            var instTxt = new clsINST_CALC_TXT_TB();
            instTxt.DeleteAll();
            instTxt.REF_DT = calcDateStr;
            instTxt.INSTRUMENT_ID = instID;
            instTxt.INST_TXT = inst_str;
            // The runner is given only the date and instrument ID, not the texts, so both inserts
            // must happen before execute.
            instTxt.Insert();

            var paraTxt = new clsPARA_CALC_TXT_TB();
            paraTxt.DeleteAll();
            paraTxt.REF_DT = calcDateStr;
            paraTxt.INSTRUMENT_ID = instID;
            paraTxt.PARA_TXT = para_str;
            paraTxt.Insert();

            BatchEXE.calcpara.refdate = calcDateStr;
            BatchEXE.calcpara.instid = instID;
            BatchEXE.calcpara.execute();
        }

        public static void ql_calculate(DateTime calcDate, string instID, string inst_str, string engine_str)
        {
            string calcDateStr = calcDate.ToString("yyyyMMdd");

            var instTxt = new clsINST_CALC_TXT_TB();
            instTxt.DeleteAll();
            instTxt.REF_DT = calcDateStr;
            instTxt.INSTRUMENT_ID = instID;
            instTxt.INST_TXT = inst_str;
            instTxt.Insert();

            var engineTxt = new clsENGINE_CALC_TXT_TB();
            engineTxt.DeleteAll();
            engineTxt.REF_DT = calcDateStr;
            engineTxt.INSTRUMENT_ID = instID;
            engineTxt.ENGINE_TXT = engine_str;
            engineTxt.Insert();

            BatchEXE.qlcalcpara.refdate = calcDateStr;
            BatchEXE.qlcalcpara.instid = instID;
            BatchEXE.qlcalcpara.execute();
        }

        public static void batch_calculate(DateTime calcDate)
        {
            string calcDateStr = calcDate.ToString("yyyyMMdd");
            // Unlike the other two methods, no instrument ID is set and no staging rows are
            // written first.
            BatchEXE.calc.refdate = calcDateStr;
            BatchEXE.calc.execute();
        }
    }
}
