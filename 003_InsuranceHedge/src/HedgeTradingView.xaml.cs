/*
 * A WPF user control for hedge trading that holds a finance book, a profit-and-loss calculator and
 * a master manager in public fields. Its accumulate helper passes a trade to that calculator.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    /// <summary>
    /// HedgeTradingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HedgeTradingView : UserControl
    {
        public FinanceBook FinanceBook_;
        public ProfitLossCalculator ProfitLossCalculator_;
        public FinancialMasterManager FinancialMasterManager_;

        public HedgeTradingView()
        {
            InitializeComponent();
        }

        private void futuresTradeBtn__Click(object sender, RoutedEventArgs e)
        {

        }


        private void irsTradeBtn__Click(object sender, RoutedEventArgs e)
        {

        }

        void accumulate(TradeInfo ti)
        {
            // ProfitLossCalculator_ must be assigned before this runs, because the constructor
            // leaves it null.
            ProfitLossCalculator_.accumulate(ti);
        }

        private void bookingBtn_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
