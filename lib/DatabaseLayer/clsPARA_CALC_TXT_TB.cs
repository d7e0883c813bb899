/*
 * Maps PARA_CALC_TXT, which stores one text payload, PARA_TXT, per reference date and instrument,
 * shaped like INST_CALC_TXT, with no queries.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table PARA_CALC_TXT.</summary>
    public class clsPARA_CALC_TXT_TB : clsTB_Base<clsPARA_CALC_TXT_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string PARA_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
