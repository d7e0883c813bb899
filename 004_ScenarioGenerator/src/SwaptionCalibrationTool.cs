using System.Text;

namespace ScenarioGenerator
{
    /// <summary>
    /// A swaption to calibrate to, written as a [CALIBRATIONTOOL] block of type SWAPTION.
    /// </summary>
    public class SwaptionCalibrationTool : CalibrationTool
    {
        public SwaptionCalibrationTool() : base()
        {
            SwaptionMarketData_ = new SwaptionMarketDataCalibrationViewModel.SwaptionMarketData();
        }

        public SwaptionMarketDataCalibrationViewModel.SwaptionMarketData SwaptionMarketData_ { get; set; }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine("[CALIBRATIONTOOL]");
            strBuilder.AppendLine("NAME=" + Name_ + ";");
            strBuilder.AppendLine("CALIBRATION_TOOL_TYPE=SWAPTION;");
            strBuilder.AppendLine("CALIBRATION_TOOL_USE=" + Using_.ToString().ToUpper() + ";");
            strBuilder.AppendLine("SWAPTION_VOL_VALUE=" + SwaptionMarketData_.Value_ + ";");
            strBuilder.AppendLine("SWAPTION_VOL_EXPIRY=" + SwaptionMarketData_.Expiry_ + ";");
            strBuilder.AppendLine("SWAPTION_VOL_TENOR=" + SwaptionMarketData_.Tenor_ + ";");
            strBuilder.AppendLine("SWAPTION_VOL_STRIKE=" + SwaptionMarketData_.Strike_ + ";");
            strBuilder.AppendLine("REF_INDEX=" + SwaptionMarketData_.RefIndex_ + ";");

            return strBuilder.ToString();
        }

        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            this.Using_ = KeyMap_["CALIBRATION_TOOL_USE"].ToBool();

            this.SwaptionMarketData_.Value_ = KeyMap_["SWAPTION_VOL_VALUE"].ToDouble();
            this.SwaptionMarketData_.Expiry_ = KeyMap_["SWAPTION_VOL_EXPIRY"].Value_;
            this.SwaptionMarketData_.Tenor_ = KeyMap_["SWAPTION_VOL_TENOR"].Value_;
            this.SwaptionMarketData_.Strike_ = KeyMap_["SWAPTION_VOL_STRIKE"].ToDouble();
            this.SwaptionMarketData_.RefIndex_ = KeyMap_["REF_INDEX"].Value_;
        }
    }
}
