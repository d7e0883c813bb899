/*
 * A WPF control that lists a yield curve's ResultCuveData_ in a list view.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_YieldTermStructureView : UserControl
    {
        private YieldCurve yieldCurve;

        public YieldCurve YieldCurve_
        {
            get
            {
                return yieldCurve;
            }
            set
            {
                if (yieldCurve != value)
                {
                    yieldCurve = value;
                }
            }
        }


        public QL_YieldTermStructureView()
        {
            InitializeComponent();

        }

        public void read_yield(YieldCurve yieldCurve)
        {
            // Only the list is bound here; the YieldCurve_ property and its field are not set by
            // read_yield.
            tsListView_.ItemsSource = yieldCurve.ResultCuveData_;
        }
    }
}
