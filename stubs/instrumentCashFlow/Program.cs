// Stand-in for instrumentCashFlow.exe, the outside calculator that InsuranceHedge starts by name
// (ProcessExecuter: "--<mode> --refdate=yyyyMMdd --instid=<id>", waited on, exit code ignored).
// It talks to its callers only through the database (DatabaseLayer, connection setting XEN_DB_CONNECTION):
//   --qlcalcpara : barrier option from INST_CALC_TXT + ENGINE_CALC_TXT -> RESULTS_CALC_LIST
//   --calcpara   : vanilla IRS (FP_MASTER_TYP 2800) booked in the master tables, curves and quote from
//                  PARA_CALC_TXT -> HITM_FP_GREEKRESULT (SEQ 1), HITM_FP_CASHFLOWRESULT, HITM_FP_PARTIALRHO_RESULT
//   --calc       : --calcpara for every PARA_CALC_TXT row of the date
// Pricing is done with QLNet. Anything else (--calcparajson) is refused with exit code 2.
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLayer;

namespace instrumentCashFlow
{
    static class Program
    {
        static int Main(string[] args)
        {
            string mode = null;
            Dictionary<string, string> options = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                if (!arg.StartsWith("--")) continue;
                int eq = arg.IndexOf('=');
                if (eq < 0)
                {
                    if (mode == null) mode = arg.Substring(2);
                }
                else
                {
                    options[arg.Substring(2, eq - 2)] = arg.Substring(eq + 1);
                }
            }

            string refdate, instid;
            options.TryGetValue("refdate", out refdate);
            options.TryGetValue("instid", out instid);
            try
            {
                DataBaseConnection.Connect();
                switch (mode)
                {
                    case "qlcalcpara":
                        BarrierOptionCalc.run(refdate, instid);
                        break;
                    case "calcpara":
                        VanillaIRSCalc.run(refdate, instid);
                        break;
                    case "calc":
                        clsPARA_CALC_TXT_TB para = new clsPARA_CALC_TXT_TB();
                        para.REF_DT = refdate;
                        foreach (DataRow row in para.Select().Rows)
                            VanillaIRSCalc.run(refdate, clsPARA_CALC_TXT_TB.Create(row).INSTRUMENT_ID);
                        break;
                    default:
                        Console.Error.WriteLine("instrumentCashFlow: mode not supported: " + mode);
                        return 2;
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("instrumentCashFlow: " + e);
                return 1;
            }
        }
    }
}
