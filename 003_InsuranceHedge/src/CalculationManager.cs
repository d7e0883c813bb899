/*
 * Runs the instrument calculations for the date in ReferenceDate_. batch_calculate loads the
 * instruments that are alive on that date and builds each one with its detail data. It then
 * deletes that instrument's stored result for the date and recalculates it, using one parameter
 * set loaded for the same date. build_calculation clears the greek history for the date and
 * creates an empty result for every instrument. calculation(Financial_instrument) computes a
 * single instrument and logs any exception instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DatabaseLayer;


namespace InsuranceHedge
{
    public class CalculationManager
    {
        /// <summary>
        /// Date used for deleting results, selecting instruments and loading parameters; if it is
        /// never set it stays at default(DateTime).
        /// </summary>
        public DateTime ReferenceDate_ { get; set; }
        public LogManager LogManager_ { get; set; }


        public CalculationManager()
        {
            LogManager_ = new LogManager();
        }

        private void calculation(string inst_id)
        {
        }

        private void build_calculation()
        {
            clsHITM_FP_GREEKRESULT_TB hist = new clsHITM_FP_GREEKRESULT_TB();
            // Eight-digit year, month and day key for the date-based delete below.
            string date = this.ReferenceDate_.ToString("yyyyMMdd");
            // Removes the date's rows before empty results are built, so a rerun starts from a
            // cleared date.
            hist.DeleteDate(date);


            clsMAST_FP_INSTRUMENT_TB dao1 = new clsMAST_FP_INSTRUMENT_TB();
            DataTable dt1 = dao1.Select();
            List<Financial_instrument> instruments = new List<Financial_instrument>();

            foreach (DataRow dr in dt1.Select())
            {
                clsMAST_FP_INSTRUMENT_TB mast = clsMAST_FP_INSTRUMENT_TB.Create(dr);
                Financial_instrument fi = Financial_instrument.CreateInstrument(mast, detailLoad: true);
                instruments.Add(fi);
            }
            foreach (Financial_instrument fi in instruments)
            {
                fi.build_emptyResult(this.ReferenceDate_);
            }
        }

        /// <summary>
        /// The order matters for each instrument: its old result is deleted before the new one is
        /// calculated.
        /// </summary>
        public void batch_calculate()
        {
            clsMAST_FP_INSTRUMENT_TB dao1 = new clsMAST_FP_INSTRUMENT_TB();
            DataTable dt1 = dao1.SelectAliveInstruments(ReferenceDate_);
            List<Financial_instrument> instruments = new List<Financial_instrument>();

            //기준일에 live인 상품만 가져오기

            foreach (DataRow dr in dt1.Select())
            {
                clsMAST_FP_INSTRUMENT_TB mast = clsMAST_FP_INSTRUMENT_TB.Create(dr);
                Financial_instrument fi = Financial_instrument.CreateInstrument(mast, detailLoad: true);
                instruments.Add(fi);
            }
            // Built once and shared by every instrument in the loop below.
            FP_Parameter cnfg = new FP_Parameter();
            cnfg.CalcDate_ = this.ReferenceDate_;
            cnfg.defaultLoad();

            foreach (Financial_instrument fi in instruments)
            {
                // Deleting first means a rerun for the same date replaces earlier results.
                fi.delete_result(ReferenceDate_, fi.baseDAO_.INSTRUMENT_ID);
                fi.calculate(this.ReferenceDate_, cnfg);
            }
        }



        public void calculation(Financial_instrument fi)
        {
            try
            {
                // Unlike batch_calculate, this reloads the parameters on every call.
                FP_Parameter cnfg = new FP_Parameter();
                cnfg.CalcDate_ = this.ReferenceDate_;
                cnfg.defaultLoad();
                fi.calculate(ReferenceDate_, cnfg);
            }
            catch (Exception ex)
            {
                // Only the message is logged, so the caller cannot tell that the calculation
                // failed.
                this.LogManager_.addLog(ex.Message);
            }
        }
    }
}
