/*
 * Shows a barrier pricing engine. read_engine stores the engine and fills processGrid_ with the
 * view that the engine's process builds.
 */
using System.Windows;
using System.Windows.Controls;
using DatabaseLayer;

namespace InsuranceHedge
{
    /// <summary>
    /// QL_AnalyticBarrierEngineView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class QL_AnalyticBarrierEngineView : UserControl
    {

        protected QL_AnalyticBarrierEngine ql_PricingEngine_;
        public QL_AnalyticBarrierEngine QL_PricingEngine { get { return ql_PricingEngine_; } set { if(ql_PricingEngine_!=value) { ql_PricingEngine_ = value; } } }

        public QL_AnalyticBarrierEngineView()
        {
            InitializeComponent();
        }



        public void read_engine(QL_AnalyticBarrierEngine engine)
        {
            this.ql_PricingEngine_ = engine;

            // Clearing first keeps exactly one process view in the grid when the engine is read
            // again.
            processGrid_.Children.Clear();
            processGrid_.Children.Add(engine.Process_.view()); 


        }
    }
}
