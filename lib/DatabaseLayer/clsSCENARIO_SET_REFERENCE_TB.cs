/*
 * Maps rows of table SCENARIO_SET_REFERENCE, which pairs a SCENARIOSET_ID with a SCENARIO_ID and a
 * SEQ.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_SET_REFERENCE.</summary>
    public class clsSCENARIO_SET_REFERENCE_TB : clsTB_Base<clsSCENARIO_SET_REFERENCE_TB>
    {
        public string SCENARIOSET_ID { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIO_ID { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// SEQ reads 0 until it is assigned or loaded, and Insert writes that 0 as well.
        /// </summary>
        public int SEQ { get { return Get<int>(); } set { Set(value); } }
    }
}
