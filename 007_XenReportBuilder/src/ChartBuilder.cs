/*
 * Chart-building types: ChartJsBuilder collects Graph objects, each a named list of Y values,
 * while its html method returns a fixed canvas element and js returns an empty string.
 */
using System.Collections.Generic;

namespace XenReportBuilder
{
    public class ChartBuilder
    {

    }

    public class ChartJsBuilder : ChartBuilder
    {
        public string Name_ { get; set; }
        public string Type_ { get; set; }
        public List<Graph> GraphList_ { get; set; }
        public void set_x_data(double[] x)
        {

        }

        public void add_graph(Graph graph)
        {
            // GraphList_ is created here on first use if no list has been assigned.
            if (GraphList_ == null)
                GraphList_ = new List<Graph>();
            GraphList_.Add(graph);
        }

        public string html()
        {
            // The canvas id is fixed, so every builder yields the same element.
            return @"<canvas id=test></canvas>";
        }

        public string js()
        {
            string js = "";
            return js;
        }
    }

    public class D3JsBuilder
    {

    }

    public class Graph
    {
        public List<double> Y_ { get; set; }
        public string Name { get; set; }
    }
}
