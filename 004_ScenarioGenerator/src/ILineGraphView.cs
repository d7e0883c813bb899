using OxyPlot;
using System.Collections.Generic;

namespace ScenarioGenerator
{
    /// <summary>
    /// Returns graph points for a horizon of up to maxYear years.
    /// </summary>
    public interface ILineGraphView
    {
        List<DataPoint> get_graph(double maxYear);
    }
}
