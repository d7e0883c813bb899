/*
 * Holds the market inputs a pricing run reads: yield curves keyed by index code and simple index
 * quotes keyed by index id, plus the calculation date and scenario. Assigning CurveShift_ clears
 * the curve map and reloads every curve listed for the "MYSETTING" evaluation setting at
 * CalcDate_, so CalcDate_ must be set first. getYieldCurve then builds a term structure for the
 * current ScenarioInfo_. write_parameterStr_db appends each curve's and each quote's parameter
 * text to a caller's StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Text;
using QLNet;
using DatabaseLayer;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public abstract class CurveShift
    {
        /// <summary>
        /// Returns the shift to apply at the given date.
        /// </summary>
        public abstract double shift(DateTime dt);
    }

    public class ParallelCurveShift : CurveShift
    {
        public double ShiftValue_;

        public ParallelCurveShift(double shift)
        {
            ShiftValue_ = shift;
        }

        /// <summary>
        /// Ignores the date and returns the same constant for every date.
        /// </summary>
        public override double shift(DateTime dt)
        {
            return this.ShiftValue_;
        }
    }

    public class FP_Parameter
    {
        private CurveShift curveShift_;

        public FP_Parameter()
        {
            // Both maps are created here so the add methods and defaultLoad can run right after
            // construction.
            this.IndexQuoteMap_ = new Dictionary<string, IndexSimpleQuote>();
            this.YieldCurveMap_ = new Dictionary<string, YieldCurve>();
            
        }

        public DateTime CalcDate_
        {
            get; set; }

        public ScenarioInfo ScenarioInfo_
        {
            get; set;
        }

        public CurveShift CurveShift_
        {
            get
            {
                return this.curveShift_;
            }
            set
            {
                this.curveShift_ = value;
                // Any assignment, even of the same shift, triggers a full reload from the
                // database.
                this.defaultLoad();
            }
        }

        public Dictionary<string, IndexSimpleQuote> IndexQuoteMap_
        {
            get;set;
        }

        public Dictionary<string, YieldCurve> YieldCurveMap_
        { get;  set; }

        public void addIndexQuote(string index_id, IndexSimpleQuote indexQuote)
        {
            // A second quote for an existing id is ignored and the first one is kept.
            if (!this.IndexQuoteMap_.ContainsKey(index_id))
            {
                this.IndexQuoteMap_.Add(index_id, indexQuote);
            }
        }

        public void addYieldCurve_curve_cd(string curve_cd, YieldCurve yieldCurve)
        {
             // As with quotes, the first curve stored for a code wins and later ones are dropped.
             if (!this.YieldCurveMap_.ContainsKey(curve_cd))
             {
                 this.YieldCurveMap_.Add(curve_cd, yieldCurve);
             }  
        }

        public void addYieldCurve(string index_cd)
        {
            YieldCurve myYieldCurve = new YieldCurve();

            clsSET_EVALUATIONCURVE_TB setEvaluationCurveTB = new clsSET_EVALUATIONCURVE_TB();
            setEvaluationCurveTB.INDEX_CD = index_cd;
            setEvaluationCurveTB.SelectOwn();
            string curveId = setEvaluationCurveTB.CURVE_ID;
            myYieldCurve.loadCurveData(this.CalcDate_, curveId, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);

            // Uses Add without a key check, so calling this twice for the same index code throws
            // ArgumentException.
            YieldCurveMap_.Add(index_cd, myYieldCurve);
        }

        public  void defaultLoad()
        {
            this.yieldCurveMap();
        }

        private void yieldCurveMap()
        {
            // Clearing first makes the reload replace earlier entries rather than collide with
            // them.
            YieldCurveMap_.Clear();

            clsSET_EVALUATIONCURVE_TB setEvaluationCurveTB = new clsSET_EVALUATIONCURVE_TB();
            setEvaluationCurveTB.SETTING_ID = "MYSETTING";
            DataTable setEvaluationCurveDT = setEvaluationCurveTB.Select();

            foreach (DataRow setCurvesDataRow in setEvaluationCurveDT.Select())
            {
                YieldCurve yieldCurve = new YieldCurve();
                clsSET_EVALUATIONCURVE_TB instance = clsSET_EVALUATIONCURVE_TB.Create(setCurvesDataRow);

                yieldCurve.loadCurveData(this.CalcDate_, instance.CURVE_ID,clsHDAT_CURVEDATA_TB.RATE_TYP_Type.EXT_OTC);
                
                // Two setting rows with the same INDEX_CD would make Add throw partway through,
                // leaving the map half filled.
                this.YieldCurveMap_.Add(instance.INDEX_CD, yieldCurve);
            }
        }

        public YieldTermStructure getYieldCurve(string curve_cd)
        {
            // Throws KeyNotFoundException when no curve was loaded for curve_cd.
            YieldTermStructure yts = this.YieldCurveMap_[curve_cd].yieldCurve(this.ScenarioInfo_);

            return yts;
        }

        public void write_parameterStr_db(StringBuilder sb)
        {
            // All curve text is appended before any index quote text.
            foreach (KeyValuePair<string, YieldCurve> ycurve in this.YieldCurveMap_)
            {
                sb.Append(ycurve.Value.build_paratxt());
            }

            foreach (KeyValuePair<string, IndexSimpleQuote> indexQuote in this.IndexQuoteMap_)
            {
                sb.Append(indexQuote.Value.build_paratxt());
            }

           

        }
    }
}
