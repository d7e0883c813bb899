/*
 * Maps SCENARIO_GEN_HISTORY_TXT, one row per scenario generation with its counts, DT, scenario
 * text, status and start and end times, grouped under a RESULT_ID. SelectSCENARIO_ID_List lists
 * the scenarios of one result and also leaves that result in this object's RESULT_ID.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_GEN_HISTORY_TXT.</summary>
    public class clsSCENARIO_GEN_HISTORY_TXT_TB : clsTB_Base<clsSCENARIO_GEN_HISTORY_TXT_TB>
    {
        public string REF_DT { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIO_ID { get { return Get<string>(); } set { Set(value); } }
        public string RESULT_ID { get { return Get<string>(); } set { Set(value); } }
        public string SCENARIO_NM { get { return Get<string>(); } set { Set(value); } }
        public int GEN_SEQ { get { return Get<int>(); } set { Set(value); } }
        public int GEN_TYPE { get { return Get<int>(); } set { Set(value); } }
        public int SCENARIO_NUM { get { return Get<int>(); } set { Set(value); } }
        public int PROCESS_NUM { get { return Get<int>(); } set { Set(value); } }
        public int T_COUNT { get { return Get<int>(); } set { Set(value); } }
        public double DT { get { return Get<double>(); } set { Set(value); } }
        public string SCENARIO_TXT { get { return Get<string>(); } set { Set(value); } }
        public int STATUS { get { return Get<int>(); } set { Set(value); } }
        public string STATUS_MESSAGE { get { return Get<string>(); } set { Set(value); } }
        public string GEN_START_TIME { get { return Get<string>(); } set { Set(value); } }
        public string GEN_END_TIME { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Filters this object on the result and returns the SCENARIO_IDs of that generation.</summary>
        public DataTable SelectSCENARIO_ID_List(string resultID)
        {
            // The argument is written into RESULT_ID before the query, so later use of this object
            // sees that id. The query itself reads only the argument.
            RESULT_ID = resultID;
            // Returns a single column, aliased in quotes to keep the name SCENARIO_ID, and sorted
            // by it.
            return query("SELECT SCENARIO_ID AS \"SCENARIO_ID\" FROM " + TableName_ + " WHERE RESULT_ID = @p0 ORDER BY SCENARIO_ID", resultID);
        }
    }
}
