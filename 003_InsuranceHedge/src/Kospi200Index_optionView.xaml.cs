/*
 * Code-behind for an index option view. read_instrument binds the master tab to the option and the
 * cash flow grid to its flows. notionalRecalculation writes strike × quantity × index multiplier
 * into the option record, so read_instrument must run first to set ViewModel_.
 */
using DatabaseLayer;
using QLNet;
using System;
using System.Windows.Controls;
using System.Windows;

namespace InsuranceHedge
{
    /// <summary>
    /// Kospi200Index_optionView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Kospi200Index_optionView : UserControl
    {
        public Kospi200Index_option ViewModel_ { get; set; }
        public Kospi200Index_optionView()
        {
            InitializeComponent();
        }

        private void CalcButton_Click(object sender, RoutedEventArgs e)
        {

        }



        public void read_instrument(Kospi200Index_option inst)
        {
            ViewModel_ = inst;
            masterTabItem_.DataContext = ViewModel_;
            cashFlowDataGrid_.ItemsSource = ViewModel_.FP_CashFlowList_;
        }
        public class InstInfo
        {
            public double Price_;
            public double Quantity_;
            public double Strike_;
        }

        public void notionalRecalculation(object sender, TextChangedEventArgs e)
        {
            InstInfo info = sender as InstInfo;
            // For example, strike 250, quantity 10 and multiplier 250 give a notional of 625000.
            ViewModel_.indexOptionDAO_.NOTIONAL = info.Strike_ * info.Quantity_ * ViewModel_.indexOptionDAO_.INDEX_MULTIPLIER;
            // Convert.ToInt32 rounds to the nearest integer with ties going to even, so 2.5
            // becomes 2.
            ViewModel_.indexOptionDAO_.QUANTITY = Convert.ToInt32(info.Quantity_);
            ViewModel_.indexOptionDAO_.STRIKE = info.Strike_;
        }
    }
}
