/*
 * A WPF control that holds barrier option results. set_result only assigns Results_.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_BarrierOptionResultView : UserControl
    {

        public QL_BarrierOption.Results Results_ { get; set; }

        public QL_BarrierOptionResultView()
        {
            InitializeComponent();
        }

        public void set_result(QL_BarrierOption.Results results)
        {
            Results_ = results;
        }
    }
}
