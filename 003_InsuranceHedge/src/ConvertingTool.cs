/*
 * Static helpers that turn stored text into numbers and dates. A tenor keeps all but its last
 * character as an integer, so "10Y" gives 10, and a null tenor gives 0.
 */
using System;
using System.Globalization;

namespace InsuranceHedge
{
    public class ConvertingTool
    {
        static public int TenorMuliplier(string tenor) 
        {
            if(tenor != null)
            {
                string unit = tenor.Substring(0, tenor.Length - 1);
                return Convert.ToInt32(unit);
            }
            else
            {
                return 0;
            }
        }
        static public DateTime ToDateTime(string yyyyMMdd)
        {
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
            // Throws FormatException for any string that does not match the yyyyMMdd pattern
            // exactly.
            DateTime result = DateTime.ParseExact(yyyyMMdd, "yyyyMMdd", provider);

            return result;
        }
    }
}
