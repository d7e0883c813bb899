/*
 * A WPF editor for a barrier option. The caller sets the instrument with setInst, fills the engine
 * combo with load_available_engine and attaches an engine with setEngine, which also shows that
 * engine's result view. The Calc button gives the instrument and the engine a fresh calculation ID
 * and writes each into a marked text block. It then runs the calculation through
 * QL_Calculator.ql_calculate and reads the results back for the evaluation date.
 */
using DatabaseLayer;
using QLNet;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_BarrierOptionView : UserControl
    {
        private QL_BarrierOption ql_BarrierOption_;

        public QL_BarrierOption QL_BarrierOption_
        {
            get
            {
                return ql_BarrierOption_;
            }
            set
            {
                if (ql_BarrierOption_ != value)
                {
                    ql_BarrierOption_ = value;
                }
            }
        }

        public QL_BarrierOptionView()
        {
            InitializeComponent();
        }

        public void load_available_engine()
        {
            pricingEngineCombo_.setEngineList(QL_BarrierOption.Engine.AvailableEngineTypes_);
        }

        public void setInst(QL_BarrierOption inst)
        {
            QL_BarrierOption_ = inst;
        }

        public void setEngine(QL_BarrierOption.Engine engine)
        {
            // setInst must come first; with no instrument set, this line throws
            // NullReferenceException.
            QL_BarrierOption_.QL_PricingEngine_ = engine;

            // Clearing first keeps a single result view in the grid across repeated engine
            // changes.
            resultGrid_.Children.Clear();
            resultGrid_.Children.Add(engine.Results_.view());
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CalcButton_Click(object sender, RoutedEventArgs e)
        {
            DateTime refDate = Settings.evaluationDate();
            var instID = IDGenerator.getNewInstrumentID_Calc(ql_BarrierOption_.Type_, refDate);

            var instStringBuilder = new StringBuilder();
            var engineSb = new StringBuilder();

            // Both objects get the same ID before they are written out, so the instrument block,
            // the engine block and the staged rows all refer to one calculation.
            ql_BarrierOption_.INSTRUMENT_ID_ = instID;
            ql_BarrierOption_.QL_PricingEngine_.INSTRUMENT_ID_ = instID;

            // The #INSTRUMENT and #ENGINE markers wrap each object's own tagged lines, such as the
            // engine's [ANALYTICBARRIERENGINE] section.
            instStringBuilder.AppendLine("#INSTRUMENT");
            ql_BarrierOption_.write_str_db(instStringBuilder);
            instStringBuilder.AppendLine("#INSTRUMENT_END");

            engineSb.AppendLine("#ENGINE");
            ql_BarrierOption_.QL_PricingEngine_.write_str_db(engineSb);
            engineSb.AppendLine("#ENGINE_END");

            QL_Calculator.ql_calculate(refDate, instID, instStringBuilder.ToString(), engineSb.ToString());
            // Results are read only after ql_calculate returns, using the same refDate that was
            // staged.
            ql_BarrierOption_.read_result(refDate, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FP_MASTER_3000_NORMAL);
        }

        private void ExportToExcelButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
