/*
 * Code-behind for the vanilla interest rate swap window. read_instrument binds the master tab,
 * both legs' cash flow grids and the four curve buttons, and read_result binds the result tab.
 * Save deletes and rebooks the instrument under its existing book and booked date. Calculate
 * copies the chosen curves into the parameters and rebooks an unbooked instrument into "CALCBOOK".
 * It then writes the parameters, runs the batch calculation for the evaluation date and loads and
 * shows the results. ViewModel_ must be set before either button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QLNet;
using DatabaseLayer;

namespace InsuranceHedge
{
    /// <summary>
    /// VanillaIRS_instrumentView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VanillaIRS_instrumentView : UserControl
    {
        /// <summary>
        /// Records whether the shown instrument is already booked; this decides whether Calculate
        /// rebooks it into the calculation book.
        /// </summary>
        bool isBooked_;

        public VanillaIRS_instrument ViewModel_
        {
            get;
            set;
        }

        public VanillaIRS_instrumentView(bool isBooked = false)
        {
            InitializeComponent();
            isBooked_ = isBooked;

            if (isBooked == false)
            {
                // Only booked instruments get a Save button.
                this.saveBtn_.Visibility = Visibility.Hidden;
            }
            else
            {
                this.saveBtn_.Visibility = Visibility.Visible;
            }
        }

        public void read_instrument(VanillaIRS_instrument inst)
        {
            this.masterTabItem_.DataContext = inst;

            this.payLegCashFlowDataGrid_.ItemsSource = inst.FP_PayCashFlowList_;
            this.receiveLegCashFlowDataGrid_.ItemsSource = inst.FP_RecCashFlowList_;

            this.payDiscCurveBtn_.YieldCurve_ = inst.VanillaIRS_instrument_parameter_.PayDiscountCurve_;
            this.payRefCurveBtn_.YieldCurve_ = inst.VanillaIRS_instrument_parameter_.PayReferenceCurve_;
            this.recDiscCurveBtn_.YieldCurve_ = inst.VanillaIRS_instrument_parameter_.RecDiscountCurve_;
            this.recRefCurveBtn_.YieldCurve_ = inst.VanillaIRS_instrument_parameter_.RecReferenceCurve_;
        }

        public void read_result(VanillaIRS_instrument inst)
        {
            this.resultTabItem_.DataContext = inst.VanillaIRS_instrument_result_;
            // Refreshing makes the grids re-read the cash flow lists bound in read_instrument.
            this.payLegCashFlowDataGrid_.Items.Refresh();
            this.receiveLegCashFlowDataGrid_.Items.Refresh();
            
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The book code and booked date are read before delete_instrument so the rebooking
            // reuses the existing booking's values.
            string book_cd = this.ViewModel_.baseDAO_.BOOK_CD;
            DateTime trade_dt = ConvertingTool.ToDateTime(this.ViewModel_.baseDAO_.BOOKED_DT);
            this.ViewModel_.delete_instrument();
            this.ViewModel_.bookingMaster(trade_dt, book_cd);
        }

        private void CalcButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel_.VanillaIRS_instrument_parameter_.PayDiscountCurve_ = payDiscCurveBtn_.YieldCurve_;
            this.ViewModel_.VanillaIRS_instrument_parameter_.RecDiscountCurve_ = recDiscCurveBtn_.YieldCurve_;
            this.ViewModel_.VanillaIRS_instrument_parameter_.PayReferenceCurve_ = payRefCurveBtn_.YieldCurve_;
            this.ViewModel_.VanillaIRS_instrument_parameter_.RecReferenceCurve_ = recRefCurveBtn_.YieldCurve_;

            // Every calculation uses the same literal index quote, replacing any earlier one.
            this.ViewModel_.VanillaIRS_instrument_parameter_.IndexSimpleQuote_ = new IndexSimpleQuote { Name_ = "CD91", Value_ = 0.023 };

            DateTime evaluationDate = (DateTime)Settings.evaluationDate();
            string inst_id = this.ViewModel_.baseDAO_.INSTRUMENT_ID;


            // An unbooked instrument is first written into the "CALCBOOK" book at the evaluation
            // date so the batch has master data to price.
            if (isBooked_ == false)
            {
                this.ViewModel_.delete_instrument();
                this.ViewModel_.bookingMaster(evaluationDate, "CALCBOOK");
            }

            
            this.ViewModel_.VanillaIRS_instrument_parameter_.write_parameterStr_db(inst_id, evaluationDate);

            // The batch reads its inputs from these static fields, so they must be set before
            // execute.
            BatchEXE.calcpara.refdate = evaluationDate.ToString("yyyyMMdd");
            BatchEXE.calcpara.instid = inst_id;

            BatchEXE.calcpara.execute();

            // Results are read back from the database only after the batch finishes, for normal
            // calculations only.
            this.ViewModel_.result_load_db(evaluationDate, inst_id, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.CALC_NORMAL);
            this.read_result(this.ViewModel_);
        }

        private void w_KeyUp(object sender, KeyEventArgs e)
        {
            // Throws InvalidCastException if the sender is not a Window.
            if (e.Key == Key.Escape)
            {
                ((Window)sender).Close();
            }
        }

        public void notionalRecalculation(object sender, TextChangedEventArgs e)
        {

        }

        private void ExportToExcelButton_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
