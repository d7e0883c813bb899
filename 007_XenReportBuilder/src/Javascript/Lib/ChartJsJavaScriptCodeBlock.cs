/*
 * Defines a named JavaScriptCodeBlock for chart code, plus a Model that groups a chart id, an
 * x-data variable name, x values and analytic, average and difference Graph series.
 */
using System.Collections.Generic;
using XenReportBuilder;

namespace XenReportBuilder.Javascript.Lib
{
    public class ChartJsJavaScriptCodeBlock : JavaScriptCodeBlock
    {
        public ChartJsJavaScriptCodeBlock(string name)
        {
            Name_ = name;
        }
        public string Name_ { get; set; }

        public class Model
        {
            public string ChartID { get; set; }
            public string XDataVarName { get; set; }
            public Graph AnalyticGraph { get; set; }
            public Graph AverGraph { get; set; }
            public Graph DiffAnalyticAverGraph { get; set; }

            public List<double> X_ { get; set; }
        }
    }
}
