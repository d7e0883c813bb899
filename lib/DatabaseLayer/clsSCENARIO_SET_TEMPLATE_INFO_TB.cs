/*
 * Maps rows of table SCENARIO_SET_TEMPLATE_INFO, with the same three string columns as
 * SCENARIO_SET_INFO; the table name comes from the class name, so renaming the class retargets it.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_SET_TEMPLATE_INFO.</summary>
    public class clsSCENARIO_SET_TEMPLATE_INFO_TB : clsTB_Base<clsSCENARIO_SET_TEMPLATE_INFO_TB>
    {
        public string SCENARIOSET_ID { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIOSET_NM { get { return Get<string>(); } set { Set(value); } }
        public string DESCRIPTION { get { return Get<string>(); } set { Set(value); } }
    }
}
