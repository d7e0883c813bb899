using System.Collections.Generic;
using OxyPlot;

namespace ScenarioGenerator
{
    /// <summary>
    /// One line of a model's graph panel: a curve or an analytic value (ILineGraphView_) sampled
    /// up to a horizon. LineData_ holds the points of the last refresh.
    /// </summary>
    public class ParameterLineGraph
    {
        public ParameterLineGraph()
        {
            LineData_ = new List<DataPoint>();
        }

        public string Name_ { get; set; }

        private string labelName_;
        /// <summary>
        /// An empty or null label falls back to Name_.
        /// </summary>
        public string LabelName_
        {
            get
            {
                if (labelName_ == "" || labelName_ == null)
                    return Name_;
                return labelName_;
            }
            set { labelName_ = value; }
        }

        public ILineGraphView ILineGraphView_ { get; set; }

        public List<DataPoint> LineData_ { get; set; }

        public void refresh_lineData(double maxYear)
        {
            LineData_ = ILineGraphView_.get_graph(maxYear);
        }
    }
}
