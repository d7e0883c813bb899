/*
 * Binds a HybridTsCurve to the panel and stores the process the user picks as the curve's
 * reference, by name.
 */
using System;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// A hybrid curve: deterministic (its own curve) or stochastic (taken from another process of
    /// the scenario).
    /// </summary>
    public partial class HybridTsCurveView : UserControl
    {
        public HybridTsCurve ViewModel_ { get; set; }

        public HybridTsCurveView()
        {
            InitializeComponent();
        }

        public void read_curve(HybridTsCurve curve)
        {
            ViewModel_ = curve;
            mainGrid_.DataContext = ViewModel_;
            typeCb_.ItemsSource = Enum.GetValues(typeof(HybridTsCurve._Type));
            // Without a processes section there is nothing to choose from, so the process combo
            // stays empty.
            if (ViewModel_.ProcessesSection_ != null)
                processModelCb_.ItemsSource = ViewModel_.get_processModel_except_owner();
            // Cleared first, so calling read_curve again replaces the curve view instead of
            // stacking a second one.
            curveGrid_.Children.Clear();
            curveGrid_.Children.Add(ViewModel_.TsCurve_.view());
        }

        private void processModelCb__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the name is kept. A cleared selection (null) leaves the previous reference
            // unchanged.
            ProcessModel pm = processModelCb_.SelectedItem as ProcessModel;
            if (pm != null)
                ViewModel_.ProcessModelRefName_ = pm.Name_;
        }
    }
}
