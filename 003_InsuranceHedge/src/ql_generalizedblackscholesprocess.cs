/*
 * A base Black-Scholes process that holds a spot value and two yield curves, one for dividends and
 * one for the risk-free rate. The protected fields behind the properties let subclasses such as
 * QL_ConstantGBMProcess set the values. Each setter skips equal values. view builds a generic
 * process control, and subclasses may override it.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public class QL_GeneralizedBlackScholesProcess : IView
    {
        protected double x0_;

        public double X0_
        {
            get
            {
                return x0_;
            }
            set
            {
                if (x0_ != value)
                {
                    x0_ = value;
                }
            }
        }

        protected YieldCurve dividendTs_;
        public YieldCurve DividendTS_
        {
            get
            {
                return dividendTs_;
            }
            set
            {
                if (dividendTs_ != value)
                {
                    dividendTs_ = value;
                }
            }
        }
        protected YieldCurve riskFreeTS_;
        public YieldCurve RiskFreeTS_
        {
            get
            {
                return riskFreeTS_;
            }
            set
            {
                if (riskFreeTS_ != value)
                {
                    riskFreeTS_ = value;
                }
            }
        }
    
        /// <summary>
        /// The default view passes this process to read_process, which calls RiskFreeTS_.view(), so
        /// RiskFreeTS_ must be set beforehand or that call throws.
        /// </summary>
        public virtual Control view()
        {
            var processView = new QL_GeneralizedBlackScholesProcessView();
            processView.read_process(this);
            return processView;
        }
    }
}
