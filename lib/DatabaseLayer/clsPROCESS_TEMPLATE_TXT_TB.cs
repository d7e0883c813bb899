/*
 * Maps PROCESS_TEMPLATE_TXT, which stores a text PROCESS_TXT and a name PROCESS_NM per PROCESS_ID;
 * the class adds no queries of its own.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table PROCESS_TEMPLATE_TXT.</summary>
    public class clsPROCESS_TEMPLATE_TXT_TB : clsTB_Base<clsPROCESS_TEMPLATE_TXT_TB>
    {
        public string PROCESS_ID { get { return Get<string>(); } set { Set(value); } }
        public string PROCESS_NM { get { return Get<string>(); } set { Set(value); } }
        public string PROCESS_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
