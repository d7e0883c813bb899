using Newtonsoft.Json.Linq;

namespace ScenarioGenerator.Scenario.Process.IRCalibrationTools.Gaussian_HW
{
    /// <summary>
    /// What the calibration engine reports for one instrument: its market value, the value the
    /// calibrated model gives, and the error between them. Missing keys leave 0.
    /// </summary>
    public class CalibratedToolResult
    {
        public CalibratedToolResult()
        {
        }

        public double MarketValue_ { get; set; }
        public double ModelValue_ { get; set; }
        public double Error_ { get; set; }

        /// <summary>
        /// Reads "market_value", "model_value" and "error" of one tool entry of the result file.
        /// </summary>
        public void load_from_json(JObject tool)
        {
            if (tool["market_value"] != null) MarketValue_ = (double)tool["market_value"];
            if (tool["model_value"] != null) ModelValue_ = (double)tool["model_value"];
            if (tool["error"] != null) Error_ = (double)tool["error"];
        }
    }
}
