/*
 * Shows a FixedLeg: the leg is bound to the main grid, and its cash flows fill cfDataGrid_. The
 * view holds no data until setViewModel is called.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InstrumentMxWpf
{
    public partial class FixedLegView : UserControl, ISetViewModel<FixedLeg>
    {
        public FixedLeg ViewModel_ { get; set; }
                
        public FixedLegView()
        {
            InitializeComponent();                                
        }

        public void setViewModel(FixedLeg leg)
        {
            ViewModel_ = leg;
            mainGrid_.DataContext = ViewModel_;
            // The cash-flow grid gets CashFlowList_ directly as its items, not through DataContext
            // binding, so it shows whatever that list holds when this runs.
            cfDataGrid_.ItemsSource = ViewModel_.CashFlowList_;            
        }

        private void cfDataGrid__PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Leaves the preview wheel event marked unhandled, so its routing goes on past the
            // grid.
            e.Handled = false;
        }
    }
}
