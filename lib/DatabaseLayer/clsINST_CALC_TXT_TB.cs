/*
 * Maps INST_CALC_TXT, which stores one text payload, INST_TXT, per reference date and instrument;
 * the class adds no queries of its own.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table INST_CALC_TXT.</summary>
    public class clsINST_CALC_TXT_TB : clsTB_Base<clsINST_CALC_TXT_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public string INST_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
