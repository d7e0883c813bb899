/*
 * Runs the steps of a daily batch and records each one in the batch job result table, keyed by
 * calculation date and job id. Each step calls updateBatchJobID_start, does its work, then calls
 * updateBatchJobID_end. The end call throws if no start row exists, and a step that throws midway
 * leaves its row in START status. batch_all_externalPosition runs job setup, market data loading,
 * the trading data interface and the stress step, in that order.
 */
using System;
using System.Linq;
using BatchDLL;
using System.Data;
using System.IO;
using DatabaseLayer;
using BatchEXE;

namespace InsuranceHedge
{
    public class SystemBatchManager
    {
        DataInterface Trading_DataInterface_;
        DataInterface Insurance_DataInterface_;

        public bool ExternalPositionFlag_
        {
            get;
            set;
        }

        public bool ExternalTradingFlag_
        {
            get;
            set;
        }

        public bool RebuildPositionFlag_
        {
            get;
            set;
        }

        public SystemBatchManager()
        {
            Trading_DataInterface_ = new TestRalretoInsurance_DataInterface();
            Insurance_DataInterface_ = new TestRalretoInsurance_DataInterface();
            ExternalPositionFlag_ = false;
            ExternalTradingFlag_ = false;
            // Positions are rebuilt in baseData_generate by default, unless this flag is cleared.
            RebuildPositionFlag_ = true;
        }

        public void readyBase_data(DateTime refDate)
        {
            BaseDataGeneration baseData = new BaseDataGeneration();
            baseData.ReferenceDate_ = refDate;
            baseData.generateAll();
        }

        public void batch_all_externalPosition(DateTime refDate)
        {
            // The day's job rows are set up before the first job runs.
            new BaseDataGeneration() { ReferenceDate_ = refDate }.batchjob_result();
            // batchjob_result runs first here, and every later step opens and closes its own job
            // row.
            load_market_data(refDate);

            // 특정데이터 받아오기
            Trading_DataInterface_.do_interface(refDate);

            stress_calculate(refDate);
        }

        public void start_calculate(DateTime refDate)
        {
            // Runs the whole data interface, not only its market calculation step.
            Trading_DataInterface_.do_interface(refDate);
        }

        public void load_market_data(DateTime refDate)
        {
            updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.MARKET_DATA);

            MarketDataETL mData = new MarketDataETL();
            // Each ETL needs its FTP connection set up before getData is called; market prices are
            // fetched before fund prices.
            mData.ftpConnectionInitialize();
            mData.getData(refDate);
            FundPriceETL fundPrice = new FundPriceETL();
            fundPrice.ftpConnectionInitialize();
            fundPrice.getData(refDate);

            updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.MARKET_DATA);
        }

        public void stress_calculate(DateTime refDate)
        {
            // Only the start and end status are recorded; no work runs between the two calls.
            updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.STRESS_CALCULATION);

            updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.STRESS_CALCULATION);
        }

        public void baseData_generate(DateTime refDate)
        {
            BaseDataGeneration baseData = new BaseDataGeneration();
            baseData.ReferenceDate_ = refDate;
            // batchjob_result runs before the start call, as in batch_all_externalPosition.
            baseData.batchjob_result();

            updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.BASIC_DATA);

            // With the flag false, the BASIC_DATA row is still marked started and ended, but no
            // positions are built.
            if (RebuildPositionFlag_)
            {
                baseData.build_position();
                baseData.build_tradingPosition();
            }

            updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.BASIC_DATA);
        }

        public void position_calculate(DateTime refDate)
        {
            updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.POS_CALCULATOIN);
            clsHITM_FP_POSITION_TB clsPosition = new clsHITM_FP_POSITION_TB();
            clsPosition.POSITION_DT = refDate.ToString("yyyyMMdd");
            System.Data.DataTable positions = clsPosition.Select();

            Position positionRecord;
            foreach (DataRow row2 in positions.Select())
            {
                positionRecord = Position.CreatePosition(clsHITM_FP_POSITION_TB.Create(row2));
                // calculatePL runs on each freshly built Position; the Position objects are not
                // kept after the loop.
                positionRecord.calculatePL();
            }
            updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.POS_CALCULATOIN);
        }



        static public void updateBatchJobID_start(DateTime refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type  jobType)
        {
            clsHDAT_BATCHJOB_RESULT_TB jobTB = new clsHDAT_BATCHJOB_RESULT_TB();
            jobTB.CALC_DT = refDate.ToString("yyyyMMdd");
            jobTB.BATCH_JOB_ID = (int)jobType;
            jobTB.START_TIME = DateTime.Now.ToString("HH:mm:ss");
            // The end and duration fields get the fixed text shown here until the end call
            // replaces END_TIME. START_TIME is 24-hour hours:minutes:seconds.
            jobTB.END_TIME = "999999";
            jobTB.DURATION_TIME = "999999";
            jobTB.STATUS = (int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.START;
            // Update first and insert only when no row matched, so restarting a job reuses its row
            // instead of adding a second one.
            if (jobTB.UpdateBatch() == 0)
            {
                jobTB.Insert();
            }
        }
        static public void updateBatchJobID_end(DateTime refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type jobType)
        {
            clsHDAT_BATCHJOB_RESULT_TB jobTB = new clsHDAT_BATCHJOB_RESULT_TB();
            jobTB.BATCH_JOB_ID = (int)jobType;
            jobTB.CALC_DT = refDate.ToString("yyyyMMdd");
            // A zero result from SelectOwn means the job was never started for that date, and this
            // throws.
            if (jobTB.SelectOwn() == 0)
            {
                throw new Exception( " not yet started : " + jobTB.CALC_DT + " " + jobTB.BATCH_JOB_ID);
            }

            // The key is set again after SelectOwn so that the update targets the requested date
            // and job.
            jobTB.CALC_DT = refDate.ToString("yyyyMMdd");
            jobTB.BATCH_JOB_ID = (int)jobType;
            jobTB.END_TIME = DateTime.Now.ToString("HH:mm:ss");
            // DURATION_TIME keeps the same fixed text as at start.
            jobTB.DURATION_TIME = "999999";
            jobTB.STATUS = (int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.END;
            if (jobTB.UpdateBatch() == 0)
            {
                throw new Exception("update fail : " + jobTB.CALC_DT + " " + jobTB.BATCH_JOB_ID);
            }
        }
        static public void updateBatchJobID_error(DateTime refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type jobType)
        {
            clsHDAT_BATCHJOB_RESULT_TB jobTB = new clsHDAT_BATCHJOB_RESULT_TB();
            jobTB.CALC_DT = refDate.ToString("yyyyMMdd");
            jobTB.BATCH_JOB_ID = (int)jobType;
            jobTB.STATUS = (int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.ERROR;
            // Unlike the start call, this never inserts; a missing row makes it throw.
            if (jobTB.UpdateBatch() == 0)
            {
                throw new Exception("update fail : " + jobTB.CALC_DT + " " + jobTB.BATCH_JOB_ID);
            }
        }
    }
}
