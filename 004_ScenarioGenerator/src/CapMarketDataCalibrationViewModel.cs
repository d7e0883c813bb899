using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Cap volatility market data to calibrate to: one row per strike and tenor of a cap vol
    /// surface, each with a Use flag, and the discount curve written with the calibration block.
    /// </summary>
    public class CapMarketDataCalibrationViewModel : MarketDataCalibrationViewModel
    {
        public CapMarketDataCalibrationViewModel()
            : base()
        {
            DiscountCurve_ = new YieldTsCurve() { Name_ = "DISCOUNT", LabelName_ = "Discount Curve" };
            RefIndex_ = "CD91";
        }

        /// <summary>
        /// Shares the model's fitting-curve rows where the model links them.
        /// </summary>
        public YieldTsCurve DiscountCurve_ { get; set; }

        public string RefIndex_ { get; set; }

        public class CapMarketData : MarketData
        {
            public double Value_ { get; set; }
            public string Tenor_ { get; set; }
            public double Strike_ { get; set; }
            public string RefIndex_ { get; set; }

            public override string tool_name()
            {
                return "CAP_" + Tenor_ + "_" + Strike_;
            }
        }

        /// <summary>
        /// One row per strike and tenor of the surface, in strike order then tenor order.
        /// </summary>
        public void setMarketData(VolSurfaceMarketData marketData)
        {
            MarketDataList_.Clear();
            VolTsSurface surface = marketData.VolSurface_;
            foreach (VolTsSurfaceData row in surface.VolTsSurfaceData_)
            {
                for (int i = 0; i < surface.Tenors_.Count && i < row.Volatilities_.Count; i++)
                {
                    MarketDataList_.Add(new CapMarketData()
                    {
                        Tenor_ = surface.Tenors_[i],
                        Strike_ = row.Strike_,
                        Value_ = row.Volatilities_[i],
                        RefIndex_ = RefIndex_
                    });
                }
            }
        }

        /// <summary>
        /// The rows ordered by tenor.
        /// </summary>
        public IEnumerable tenorData()
        {
            return MarketDataList_.OfType<CapMarketData>().OrderBy(d => new QLNet.Period(d.Tenor_).ToTimeFrac()).ToList();
        }

        /// <summary>
        /// One cap instrument per row marked Use, numbered from 1.
        /// </summary>
        public override List<CalibrationTool> get_calibrationTool()
        {
            List<CalibrationTool> tools = new List<CalibrationTool>();
            int seq = 1;
            foreach (CapMarketData data in MarketDataList_.OfType<CapMarketData>())
            {
                if (data.Using_ == false)
                    continue;
                tools.Add(new CapCalibrationTool()
                {
                    Seq_ = seq++,
                    Name_ = data.tool_name(),
                    Using_ = true,
                    Type_ = "CAP",
                    RefIndex_ = data.RefIndex_,
                    CapMarketData_ = data
                });
            }
            return tools;
        }

        public override Control view()
        {
            CapMarketDataCalibrationView v = new CapMarketDataCalibrationView();
            v.read_data(this);
            return v;
        }
    }
}
