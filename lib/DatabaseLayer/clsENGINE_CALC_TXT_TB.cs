/*
 * Row of table ENGINE_CALC_TXT with three text columns, read and written through clsTB_Base's Get
 * and Set. It has no queries beyond those of the base class.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table ENGINE_CALC_TXT.</summary>
    public class clsENGINE_CALC_TXT_TB : clsTB_Base<clsENGINE_CALC_TXT_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string ENGINE_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
