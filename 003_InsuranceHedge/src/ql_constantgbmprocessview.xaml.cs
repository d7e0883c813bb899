/*
 * A WPF control for a constant-parameter process that only keeps the process it is given.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_ConstantGBMProcessView : UserControl
    {
        private QL_ConstantGBMProcess ql_ConstantGBMProcess_;

        public QL_ConstantGBMProcess QL_ConstantGBMProcess_
        {
            get
            {
                return ql_ConstantGBMProcess_;
            }
            set
            {
                if (ql_ConstantGBMProcess_ != value)
                {
                    ql_ConstantGBMProcess_ = value;
                }
            }
        }

        public QL_ConstantGBMProcessView()
        {
            InitializeComponent();
        }

        public void read_process(QL_ConstantGBMProcess process)
        {
            // read_process writes the backing field directly rather than through the
            // QL_ConstantGBMProcess_ setter; no display is refreshed here.
            ql_ConstantGBMProcess_ = process;
        }
    }
}
