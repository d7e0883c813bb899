using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Swaption volatility market data to calibrate to: one row per expiry, swap tenor and strike,
    /// each with a Use flag, and the discount curve written with the calibration block. Rows are
    /// entered in the grid.
    /// </summary>
    public class SwaptionMarketDataCalibrationViewModel : MarketDataCalibrationViewModel
    {
        public SwaptionMarketDataCalibrationViewModel()
            : base()
        {
            DiscountCurve_ = new YieldTsCurve() { Name_ = "DISCOUNT", LabelName_ = "Discount Curve" };
        }

        public YieldTsCurve DiscountCurve_ { get; set; }

        public class SwaptionMarketData : MarketData
        {
            public string Expiry_ { get; set; }
            public string Tenor_ { get; set; }
            public double Strike_ { get; set; }
            public double Value_ { get; set; }
            public string RefIndex_ { get; set; }

            public override string tool_name()
            {
                return "SWAPTION_" + Expiry_ + "X" + Tenor_ + "_" + Strike_;
            }
        }

        /// <summary>
        /// One swaption instrument per row marked Use, numbered from 1.
        /// </summary>
        public override List<CalibrationTool> get_calibrationTool()
        {
            List<CalibrationTool> tools = new List<CalibrationTool>();
            int seq = 1;
            foreach (SwaptionMarketData data in MarketDataList_.OfType<SwaptionMarketData>())
            {
                if (data.Using_ == false)
                    continue;
                tools.Add(new SwaptionCalibrationTool()
                {
                    Seq_ = seq++,
                    Name_ = data.tool_name(),
                    Using_ = true,
                    Type_ = "SWAPTION",
                    RefIndex_ = data.RefIndex_,
                    SwaptionMarketData_ = data
                });
            }
            return tools;
        }

        public override Control view()
        {
            SwaptionMarketDataCalibrationView v = new SwaptionMarketDataCalibrationView();
            v.read_data(this);
            return v;
        }
    }
}
