/*
 * Shows an index futures instrument and recomputes its stored notional and quantity from edited
 * price and quantity. read_instrument must run first, because it sets the ViewModel_ that
 * notionalRecalculation writes to.
 */
namespace InsuranceHedge {
    public partial class Kospi200Index_futuresView : System.Windows.Controls.UserControl {
        public Kospi200Index_futures ViewModel_ { get; set; }
        public Kospi200Index_futuresView() {
            InitializeComponent();
        }
        private void CalcButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        public class InstInfo {
            public double Price_;
            public double Quantity_;
        }
        //该方法根据传入的instrument，把其属性读入并显示在界面中。
        public void read_instrument(Kospi200Index_futures inst) {
            ViewModel_ = inst;
            masterTabItem_.DataContext = ViewModel_;
        	cashFlowDataGrid_.ItemsSource = ViewModel_.FP_CashFlowList_;
        }

        //名目本金根据价格，数量和合约乘子计算
        public void notionalRecalculation(object sender, System.Windows.Controls.TextChangedEventArgs e) {
        	InstInfo temp = sender as InstInfo;
        	// For example, price 250, quantity 2 and multiplier 500000 give a notional of
        	// 250,000,000.
        	ViewModel_.indexFuturesDAO_.NOTIONAL = temp.Price_ * temp.Quantity_ * ViewModel_.indexFuturesDAO_.INDEX_MULTIPLIER;
        	// Convert.ToInt32 rounds a fractional quantity to the nearest integer, with halves
        	// going to even, so 2.5 becomes 2.
        	ViewModel_.indexFuturesDAO_.QUANTITY = System.Convert.ToInt32(temp.Quantity_);
        }
    }
}
