/*
 * Adds to the financial-instrument base a private check that curve data exists for a calculation
 * date. It throws when no curve row matches that yyyyMMdd reference date.
 */
using DatabaseLayer;
using System;
using System.Data;
using System.Linq;

namespace InsuranceHedge
{
    public abstract class Swap_instrument : Financial_instrument
    {
        private void marketDataCheck(DateTime calcDate)
        {
            clsHDAT_CURVEDATA_TB curveDB = new clsHDAT_CURVEDATA_TB();
            curveDB.REF_DT = calcDate.ToString("yyyyMMdd");

            DataTable dt = curveDB.Select();

            if (dt.Rows.Count == 0)
            {
                throw new Exception("Curve Data does not exist : "+ calcDate.ToString("yyyyMMdd"));
            }
        }
    }
}
