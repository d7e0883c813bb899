/*
 * A Black-Scholes process with constant rate and volatility. It stores the spot, the rate and the
 * volatility directly, gives both inherited curves new YieldCurve objects and overrides view to
 * show its own control.
 */
using BatchEXE;
using QLNet;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public class QL_ConstantGBMProcess : QL_GeneralizedBlackScholesProcess
    {

        public double RF_ { get; set; }
        public double Vol_ { get; set; }
    
        public QL_ConstantGBMProcess(double x0, double rf, double vol)
        {
            X0_ = x0;
            RF_ = rf;

             Vol_ = vol;

             RiskFreeTS_ = new YieldCurve();
             DividendTS_ = new YieldCurve();
        }

        public override Control view()
        {
            var processView = new QL_ConstantGBMProcessView();
            processView.read_process(this);
            return processView;
        }
    }
}
