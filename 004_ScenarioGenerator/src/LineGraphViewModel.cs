using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace ScenarioGenerator
{
    /// <summary>
    /// The graph panel of a process model: one line series per ParameterLineGraph, sampled up to
    /// the scenario horizon (GenerationEnviromentTag.MaxYear_). A line whose source fails is left
    /// out and reported to the output pane.
    /// </summary>
    public class LineGraphViewModel
    {
        public LineGraphViewModel()
        {
            ParameterLineGraph_ = new ObservableCollection<ParameterLineGraph>();
            PlotModel_ = new PlotModel();
        }

        public ObservableCollection<ParameterLineGraph> ParameterLineGraph_ { get; set; }

        public PlotModel PlotModel_ { get; set; }

        public LineGraphView View_ { get; set; }

        /// <summary>
        /// Rebuilds the plot model from every line and redraws the view, if one exists.
        /// </summary>
        public void refresh_graph()
        {
            PlotModel model = new PlotModel();
            model.Axes.Add(new LinearAxis() { Position = AxisPosition.Bottom, Title = "Year" });
            model.Axes.Add(new LinearAxis() { Position = AxisPosition.Left });

            foreach (ParameterLineGraph graph in ParameterLineGraph_)
            {
                try
                {
                    graph.refresh_lineData(GenerationEnviromentTag.MaxYear_);
                }
                catch (Exception e)
                {
                    MainWindow.OutputViewModel_.addWarning(graph.LabelName_ + " : " + e.Message);
                    continue;
                }
                LineSeries series = new LineSeries() { Title = graph.LabelName_ };
                series.Points.AddRange(graph.LineData_);
                model.Series.Add(series);
            }

            PlotModel_ = model;
            if (View_ != null)
                View_.read_graph(this);
        }

        public Control view()
        {
            View_ = new LineGraphView();
            refresh_graph();
            return View_;
        }
    }
}
