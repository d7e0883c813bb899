/*
 * A WPF control for a generic process that shows the risk-free curve by placing that curve's own
 * view inside a grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_GeneralizedBlackScholesProcessView : UserControl
    {
        private QL_GeneralizedBlackScholesProcess ql_GeneralizedBlackScholesProcess_;

        public QL_GeneralizedBlackScholesProcess QL_GeneralizedBlackScholesProcess_
        {
            get
            {
                return ql_GeneralizedBlackScholesProcess_;
            }
            set
            {
                if (ql_GeneralizedBlackScholesProcess_ != value)
                {
                    ql_GeneralizedBlackScholesProcess_ = value;
                }
            }
        }

        public QL_GeneralizedBlackScholesProcessView()
        {
            InitializeComponent();
        }

        public void read_process(QL_GeneralizedBlackScholesProcess qL_GeneralizedBlackScholesProcess)
        {
            ql_GeneralizedBlackScholesProcess_ = qL_GeneralizedBlackScholesProcess;

            // Clearing first leaves a single curve view in the grid when read_process is called
            // again.
            riskFreeTSGrid_.Children.Clear();
            // Only the risk-free curve is shown, not the dividend curve, and a null RiskFreeTS_
            // throws NullReferenceException here.
            riskFreeTSGrid_.Children.Add(qL_GeneralizedBlackScholesProcess.RiskFreeTS_.view());
        }

    }
}
