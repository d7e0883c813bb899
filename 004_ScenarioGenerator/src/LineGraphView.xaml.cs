/*
 * Hands the view model's PlotModel_ to the plot control. refresh_graph calls read_graph again
 * whenever it builds a new model, which replaces the one shown.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Shows the plot model of a LineGraphViewModel.
    /// </summary>
    public partial class LineGraphView : UserControl
    {
        public LineGraphViewModel ViewModel_ { get; set; }

        public LineGraphView()
        {
            InitializeComponent();
        }

        public void read_graph(LineGraphViewModel vm)
        {
            ViewModel_ = vm;
            plotView_.Model = ViewModel_.PlotModel_;
        }
    }
}
