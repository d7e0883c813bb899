using System;
using System.Collections.Generic;
using OxyPlot;

namespace ScenarioGenerator
{
    /// <summary>
    /// Expected FX rate of the Garman-Kohlhagen model: x0 * exp((r_dom - r_for) * t), with the two
    /// rates read from the curves on the same grid, as GBMUnconditionalExpectation does.
    /// </summary>
    public class GKUnconditionalExpectation : ProcessModelAnalyticValue
    {
        private GKViewModel ProcessModel_;

        public GKUnconditionalExpectation(GKViewModel processModel)
        {
            ProcessModel_ = processModel;
        }

        public override List<DataPoint> get_graph(double maxYear)
        {
            double dt = maxYear / Convert.ToDouble(SystemVariable.AnayticValueGridNum_);

            double x0 = ProcessModel_.X0_.IsRefUsing_ ? ProcessModel_.X0_.Value_Ref_.Value_ : ProcessModel_.X0_.Value_;

            List<DataPoint> dom = ProcessModel_.DomRfCurve_.get_graph(maxYear);
            List<DataPoint> fgn = ProcessModel_.ForRfCurve_.get_graph(maxYear);

            int len = Math.Min(dom.Count, fgn.Count);
            len = Math.Min(len, SystemVariable.AnayticValueGridNum_);

            List<DataPoint> expectation = new List<DataPoint>();
            for (int i = 0; i < len; i++)
            {
                expectation.Add(new DataPoint(dom[i].X, x0 * Math.Exp((dom[i].Y - fgn[i].Y) * dt * i)));
            }

            return expectation;
        }
    }
}
