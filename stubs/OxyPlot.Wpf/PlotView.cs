// Stand-in for the OxyPlot.Wpf package (its WPF controls are not served by the registry; the plot model
// comes from the real OxyPlot.Core package): the control that shows a PlotModel built in code.
using System.Windows;

namespace OxyPlot.Wpf
{
    public class PlotView : PlotBase
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(PlotModel), typeof(PlotView),
                new PropertyMetadata(null, (d, e) => ((PlotView)d).model_changed((PlotModel)e.OldValue, (PlotModel)e.NewValue)));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public override PlotModel ActualModel
        {
            get { return Model; }
        }

        /// <summary>
        /// A model belongs to one view at a time: the former model is let go, and the new one's
        /// InvalidatePlot redraws this view.
        /// </summary>
        private void model_changed(PlotModel oldModel, PlotModel newModel)
        {
            if (oldModel != null)
            {
                ((IPlotModel)oldModel).AttachPlotView(null);
            }
            if (newModel != null)
            {
                ((IPlotModel)newModel).AttachPlotView(this);
            }
            InvalidatePlot(true);
        }
    }
}
