/*
 * Maps rows of table SCENARIO_RESULTS; each property is a column named after it, and only
 * properties that were assigned filter Select, SelectOwn and Delete.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_RESULTS.</summary>
    public class clsSCENARIO_RESULTS_TB : clsTB_Base<clsSCENARIO_RESULTS_TB>
    {
        public string SCENARIO_ID { get { return Get<string>(); } set { Set(value); } }
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// An unassigned int reads as 0 but stays out of filters, so GEN_TYPE must be set to 0
        /// explicitly for 0 to become a filter value.
        /// </summary>
        public int GEN_TYPE { get { return Get<int>(); } set { Set(value); } }
        public string SHOCK_NAME { get { return Get<string>(); } set { Set(value); } }
        public string REF_INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public string CALCULATION { get { return Get<string>(); } set { Set(value); } }
        public int T_COUNT { get { return Get<int>(); } set { Set(value); } }
    }
}
