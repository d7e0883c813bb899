/*
 * Shares program-wide static state. This is a reference date set to the current time when the type
 * is initialized, a database connection, and a product code map. Initialize recreates that map,
 * discarding earlier entries.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data.Common;
using BatchDLL;

namespace InsuranceHedge
{
    public class ProgramVariable
    {
        static public DateTime ReferenceDate_ = DateTime.Now;
        static public DbConnection DbConnection_;
        static public Dictionary<string, string> ProductCodeMap_;

        static public void Initialize()
        {

            ProductCodeMap_ = new Dictionary<string, string>();
            ProductCodeMap_.Add("IRS", "IRS");
            ProductCodeMap_.Add("KOSPI200F", "KOSPI200F_TESTCODE");
        }

    }
}
