/*
 * Displays a GKViewModel by filling named placeholder grids with the views produced by the model
 * and its parts. It also redraws the line graph whenever X0_ reports a new Value_. read_model must
 * be called after construction before any model data appears.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// GKView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GKView : UserControl
    {
        public GKViewModel ViewModel_ { get; set; }

        public GKView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets ViewModel_ before anything else, then clears each grid before adding to it, so a
        /// repeated call swaps in the new model's views instead of stacking them.
        /// </summary>
        public void read_model(GKViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;                        

            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());

            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.DomRfCurve_.view());

            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.ForRfCurve_.view());

            volCurveGrid_.Children.Clear();
            volCurveGrid_.Children.Add(model.VolCurve_.view());

            model.X0_.PropertyChanged += Value__PropertyChanged;

            graphGrid_.Children.Clear();
            graphGrid_.Children.Add(ViewModel_.LineGraphViewModel_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        void Value__PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value_ notifications cause a redraw; other X0_ property changes are ignored.
            if (e.PropertyName == "Value_")
            {
                ViewModel_.LineGraphViewModel_.refresh_graph();
            }
        }
    }
}
