/*
 * Global paths and dates. ReferenceDate_ is taken once when the type initializes, and the default
 * path resolves to .\inst_userdata\fixingindex.json.
 */
using System;

namespace InstrumentMx
{
    public class SystemVariables
    {
        public static DateTime ReferenceDate_ = DateTime.Now;
        public static string WorkingPath_ = ".";
        public static string FixingIndexJsonFileName_ = "fixingindex.json";
        public static string FixingIndexJsonFilePath()
        {
            string filename = WorkingPath_ + @"\inst_userdata\" + FixingIndexJsonFileName_;
            return filename;
        }
    }
}
