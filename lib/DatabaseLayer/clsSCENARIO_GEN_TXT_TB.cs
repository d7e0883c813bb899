/*
 * Maps rows of table SCENARIO_GEN_TXT, the class name without its "cls" prefix and "_TB" suffix;
 * each property is a column of the same name, in declaration order, stored through the base
 * Get/Set.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_GEN_TXT.</summary>
    public class clsSCENARIO_GEN_TXT_TB : clsTB_Base<clsSCENARIO_GEN_TXT_TB>
    {
        public string SCENARIO_ID { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIO_NM { get { return Get<string>(); } set { Set(value); } }
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIO_TXT { get { return Get<string>(); } set { Set(value); } }
    }
}
