/*
 * Implements DataInterface for a batch run. do_interface builds base positions, calls two steps
 * with empty bodies, then runs the market calculation and position P&L steps. Each step is
 * bracketed by SystemBatchManager's job-status calls for the same date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BatchDLL;
using System.Data;
using System.IO;
using DatabaseLayer;

namespace InsuranceHedge
{
    public class TestRalretoInsurance_DataInterface : DataInterface
    {
        public List<TradeInfo> TradeInfoList_;

        void baseData_generate(DateTime refDate)
        {
            BaseDataGeneration baseData = new BaseDataGeneration();
            baseData.ReferenceDate_ = refDate;

            // The day's job rows are set up by the caller (batch_all_externalPosition); a missing
            // row is inserted by updateBatchJobID_start.
            SystemBatchManager.updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.BASIC_DATA);
            // Unlike SystemBatchManager.baseData_generate, this builds positions without checking
            // RebuildPositionFlag_.
            baseData.build_position();
            baseData.build_tradingPosition();
            SystemBatchManager.updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.BASIC_DATA);
        }


        public void masterInfoData(DateTime refDate)
        {
        }

        public void positionData(DateTime refDate)
        {
        }


        public void do_interface(DateTime refDate)
        {
            // Steps run strictly in this order. An exception in one stops the rest and leaves that
            // step's job row in START status.
            baseData_generate(refDate);

            masterInfoData(refDate);
            positionData(refDate);

            start_calculate(refDate);
            position_calculate(refDate);
        }

        public void start_calculate(DateTime refDate)
        {
            SystemBatchManager.updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.MARKET_CALCULATION);
            // The MARKET_CALCULATION row is opened before CalculationManager runs, and it is
            // closed only if batch_calculate returns without throwing.
            CalculationManager calcMagr = new CalculationManager();
            calcMagr.ReferenceDate_ = refDate;
            calcMagr.batch_calculate();
            SystemBatchManager.updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.MARKET_CALCULATION);
        }

        void position_calculate(DateTime refDate)
        {

            SystemBatchManager.updateBatchJobID_start(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.POS_CALCULATOIN);
            // Same steps as SystemBatchManager.position_calculate: load the date's positions, call
            // calculatePL on each, then close the POS_CALCULATOIN row.
            clsHITM_FP_POSITION_TB clsPosition = new clsHITM_FP_POSITION_TB();
            clsPosition.POSITION_DT = refDate.ToString("yyyyMMdd");
            System.Data.DataTable positions = clsPosition.Select();

            Position positionRecord;
            foreach (DataRow row2 in positions.Select())
            {
                positionRecord = Position.CreatePosition(clsHITM_FP_POSITION_TB.Create(row2));
                positionRecord.calculatePL();
            }
            SystemBatchManager.updateBatchJobID_end(refDate, clsHDAT_BATCHJOB_RESULT_TB.BATCH_JOB_ID_Type.POS_CALCULATOIN);
        }

    }
}
