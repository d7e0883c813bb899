/*
 * A combo box for choosing a pricing engine that shows the current engine's view underneath.
 * setEngineList fills the choices, and each selection change builds a new engine.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_PricingEngineCombo : UserControl
    {
        private QL_Engine ql_Engine_;

        public QL_Engine QL_Engine_
        {
            get
            {
                return ql_Engine_;
            }
            set
            {
                if (ql_Engine_ != value)
                {
                    ql_Engine_ = value;
                }
            }
        }

        public QL_PricingEngineCombo()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Whatever type is selected, an analytic barrier engine is built with spot 1.0, rate
            // 0.03 and volatility 0.30, replacing any earlier engine.
            QL_ConstantGBMProcess process = new QL_ConstantGBMProcess(1.0, 0.03, 0.30);
            ql_Engine_ = new QL_AnalyticBarrierEngine(process);

            contentsGrid_.Children.Clear();
            contentsGrid_.Children.Add(ql_Engine_.view());
        }

        public void setEngineList(List<QL_Engine.Type> availableTypes)
        {
            // With an empty list, only a placeholder text item is added and nothing is selected,
            // so no engine is built.
            if (availableTypes.Count == 0)
            {
                pricingEngineTypeCombo_.Items.Add("Null Engine");
                return;
            }

            pricingEngineTypeCombo_.ItemsSource = availableTypes;
            // Selecting the first entry raises SelectionChanged when the selection changes, and
            // that builds the engine.
            pricingEngineTypeCombo_.SelectedIndex = 0;
        }
    }
}
