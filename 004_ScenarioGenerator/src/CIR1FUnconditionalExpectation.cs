/*
 * Builds the graph of the model's expected rate over time, r0·e^(−alpha·t) + longterm·(1 −
 * e^(−alpha·t)), on AnayticValueGridNum_ points.
 */
using InstrumentMx;
using System;
using System.Collections.Generic;

namespace ScenarioGenerator
{
    public class CIR1FUnconditionalExpectation : ProcessModelAnalyticValue
    {
        private CIR1FModel cIR1FModel;
        public CIR1FUnconditionalExpectation(CIR1FModel cIR1FModel)
        {
            this.cIR1FModel = cIR1FModel;
        }

        public override List<OxyPlot.DataPoint> get_graph(double maxYear)
        {
            OxyPlot.DataPoint[] dps = new OxyPlot.DataPoint[SystemVariable.AnayticValueGridNum_];
            // Points lie at t = i·dt for i = 0 to N−1, so the last one is maxYear − dt. Example:
            // maxYear 10 and N 100 give dt 0.1; with alpha 0.5, r0 0.02 and longterm 0.04, t = 2
            // gives E ≈ 0.368 and a value of about 0.0326.
            double dt = maxYear / Convert.ToDouble(SystemVariable.AnayticValueGridNum_);
            double r0 = (cIR1FModel.R0_.IsRefUsing_) ? cIR1FModel.R0_.Value_Ref_.Value_ : cIR1FModel.R0_.Value_;
            double alpha = (cIR1FModel.Alpha_.IsRefUsing_) ? cIR1FModel.Alpha_.Value_Ref_.Value_ : cIR1FModel.Alpha_.Value_;
            double longterm = (cIR1FModel.LongTerm_.IsRefUsing_) ? cIR1FModel.LongTerm_.Value_Ref_.Value_ : cIR1FModel.LongTerm_.Value_;
            double E = 0.0;
            for( int i = 0;i < SystemVariable.AnayticValueGridNum_; i++)
            {
                E = Math.Exp(-alpha * dt * i);
                dps[i] = new OxyPlot.DataPoint(dt * i, r0 * E + longterm * (1.0 - E));
            }
            return new List<OxyPlot.DataPoint>(dps);
        }
    }
}
