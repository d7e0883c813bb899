/*
 * Row of table CALIBRATE_GEN_TXT with four text columns, each read and written through
 * clsTB_Base's Get and Set. It adds no queries of its own, so any read or write goes through the
 * base class.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table CALIBRATE_GEN_TXT.</summary>
    public class clsCALIBRATE_GEN_TXT_TB : clsTB_Base<clsCALIBRATE_GEN_TXT_TB>
    {
        public string CALIBRATE_ID { get { return Get<string>(); } set { Set(value); } }
        public string CALIBRATE_NM { get { return Get<string>(); } set { Set(value); } }
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string CALIBRATE_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
