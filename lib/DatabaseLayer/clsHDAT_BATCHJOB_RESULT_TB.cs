using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HDAT_BATCHJOB_RESULT.</summary>
    public class clsHDAT_BATCHJOB_RESULT_TB : clsTB_Base<clsHDAT_BATCHJOB_RESULT_TB>
    {
        public string CALC_DT { get { return Get<string>(); } set { Set(value); } }
        public int BATCH_JOB_ID { get { return Get<int>(); } set { Set(value); } }
        public string START_TIME { get { return Get<string>(); } set { Set(value); } }
        public string END_TIME { get { return Get<string>(); } set { Set(value); } }
        public string DURATION_TIME { get { return Get<string>(); } set { Set(value); } }
        public int STATUS { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Batch jobs of one reference date, in their run order.</summary>
        public enum BATCH_JOB_ID_Type
        {
            MARKET_DATA = 100,
            BASIC_DATA = 200,
            MARKET_CALCULATION = 300,
            POS_CALCULATOIN = 400,
            STRESS_CALCULATION = 500,
        }

        /// <summary>STATUS of a job row; 0 = not started.</summary>
        public enum JOB_STATUS
        {
            START = 1,
            END = 2,
            ERROR = 3,
        }

        /// <summary>Deletes the job rows of CALC_DT.</summary>
        public int DeleteDate()
        {
            return execute("DELETE FROM " + TableName_ + " WHERE CALC_DT = @p0", CALC_DT);
        }

        /// <summary>Updates the assigned columns of the job row CALC_DT + BATCH_JOB_ID.</summary>
        public int UpdateBatch()
        {
            return update_by(new[] { "CALC_DT", "BATCH_JOB_ID" }, null);
        }
    }
}
