/*
 * An analytic pricing engine for barrier options. It keeps a Black-Scholes process, writes its
 * settings as a tagged key=value block for the database and supplies a WPF view of itself.
 */
using DatabaseLayer;
using System.Text;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public class QL_AnalyticBarrierEngine : QL_BarrierOption.Engine
    {
        public QL_GeneralizedBlackScholesProcess Process_ { get; set; }

        public QL_AnalyticBarrierEngine(QL_GeneralizedBlackScholesProcess process)
        {
            Process_ = process;
        }

        public override void write_str_db(StringBuilder sb)
        {
            sb.AppendLine("[ANALYTICBARRIERENGINE]");
            sb.AppendLine("INSTRUMENT_ID=" + INSTRUMENT_ID_ + ";");
            // Spot, rate and volatility are the process's; it holds no dividend yield, so that stays.
            var process = (QL_ConstantGBMProcess)Process_;
            // Process_ must be a QL_ConstantGBMProcess, or the cast above throws
            // InvalidCastException after the header and ID lines are already in sb.
            sb.AppendLine("X0=" + process.X0_.ToString() + ";");
            sb.AppendLine("DRIFT=" + process.RF_.ToString() + ";");
            sb.AppendLine("DIVIDEND=0.01;");
            sb.AppendLine("VOL=" + process.Vol_.ToString() + ";");
        }

        public override Control view()
        {
            // The view gets this engine through read_engine before it is returned for placement in
            // a grid.
            var engineView = new QL_AnalyticBarrierEngineView();
            engineView.read_engine(this);
            return engineView;
        }
    }
}
