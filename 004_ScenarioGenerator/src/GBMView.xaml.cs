/*
 * Hosts the editor for a model with a single starting value and curves for rate, dividend and
 * volatility. read_model binds the main grid to the view model and puts each part's view into its
 * grid. As with the constant view, it must run before any handler fires. Edits to the starting
 * value refresh the line graph. Changes to any of the three curves go to the static output view
 * model on MainWindow instead and do not redraw the graph.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// GBMView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GBMView : UserControl
    {
        public GBMViewModel ViewModel_ { get; set; }

        public GBMView()
        {
            InitializeComponent();
        }

        public void read_model(GBMViewModel model)
        {
            ViewModel_ = model;

            mainGrid_.DataContext = ViewModel_;


            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());

            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.RfCurve_.view());

            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.DivCurve_.view());

            volCurveGrid_.Children.Clear();
            volCurveGrid_.Children.Add(model.VolCurve_.view());

            ViewModel_.X0_.PropertyChanged += Value__PropertyChanged;
            // The curves raise CurveDataChanged rather than PropertyChanged, so they use a
            // separate handler with plain EventArgs.
            ViewModel_.RfCurve_.CurveDataChanged += CurveData__Changed;
            ViewModel_.DivCurve_.CurveDataChanged += CurveData__Changed;
            ViewModel_.VolCurve_.CurveDataChanged += CurveData__Changed;

            graphGrid_.Children.Clear();
            graphGrid_.Children.Add(ViewModel_.LineGraphViewModel_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        private void Value__PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value_")
            {
                ViewModel_.LineGraphViewModel_.refresh_graph();
            }
        }

        private void CurveData__Changed(object sender, EventArgs e)
        {
            MainWindow.OutputViewModel_.addOutput(@"test");
        }
    }
}
