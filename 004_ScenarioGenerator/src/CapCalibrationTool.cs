/*
 * Turns calibration-tool settings into objects and back into text. CreateFromJson uses the JSON
 * "type" to pick a cap or swaption tool, then fills the shared fields through load_from_json. The
 * cap tool writes a [CALIBRATIONTOOL] block from its CapMarketData_ in build_contents and reads
 * the same keys back from KeyMap_ in editor_build. Results_ is created in the constructor, so
 * load_from_json can pass the JSON on to it at once.
 */
using Newtonsoft.Json.Linq;
using ScenarioGenerator.Scenario.Process.IRCalibrationTools.Gaussian_HW;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CalibrationTool : Section
    {
        public bool Using_ { get; set; }
        
        public CalibrationTool(): base()
        {
            Results_ = new CalibratedToolResult();
        }        
        public int Seq_ { get; set; }
        public string RefIndex_ { get; set; }
        public string Type_ { get; set; }
        public CalibratedToolResult Results_ { get; set; }

        /// <summary>
        /// The type check ignores case, so "cap" and "Cap" both give a CapCalibrationTool. Any
        /// other type gives an empty CapCalibrationTool that never goes through load_from_json, so
        /// its Seq_, names and results keep their defaults.
        /// </summary>
        public static CalibrationTool CreateFromJson(JObject json)
        {
            string type = (string)json["type"];
            if (type.ToUpper() == "CAP")
            {
                var newTool = new CapCalibrationTool();
                newTool.load_from_json(json);
                return newTool;

            }else if(type.ToUpper() == "SWAPTION")
            {
                var newTool = new SwaptionCalibrationTool();
                newTool.load_from_json(json);
                return newTool;
            }
            return new CapCalibrationTool();
            
        }


        /// <summary>
        /// Reads seq, name, refindex and type from the top level of the JSON, then hands the same
        /// object to Results_, which relies on the constructor having created it.
        /// </summary>
        public void load_from_json(JObject json)
        {
            Seq_ = (int)json["seq"];
            Name_ = (string)json["name"];
            RefIndex_ = (string)json["refindex"];
            Type_ = (string)json["type"];
            Results_.load_from_json(json);

        }
    }
    public class CapCalibrationTool : CalibrationTool
    {
        public CapMarketDataCalibrationViewModel.CapMarketData CapMarketData_ { get; set; }   //수정, Strike, Tenor, Value 기입 변수
        public CapCalibrationTool() : base()
        {
            CapMarketData_ = new CapMarketDataCalibrationViewModel.CapMarketData();
        }
        
        /// <summary>
        /// Writes one key per line, each ending with a semicolon. Using_ becomes TRUE or FALSE, so
        /// a used tool named C1 gives NAME=C1; and CALIBRATION_TOOL_USE=TRUE;. REF_INDEX is taken
        /// from CapMarketData_, not from the RefIndex_ read by load_from_json.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine("[CALIBRATIONTOOL]");
            strBuilder.AppendLine("NAME=" + Name_ + ";");
            strBuilder.AppendLine("CALIBRATION_TOOL_TYPE=CAP;");
            strBuilder.AppendLine("CALIBRATION_TOOL_USE=" + Using_.ToString().ToUpper() + ";");
            strBuilder.AppendLine("CAP_VOL_VALUE=" + CapMarketData_.Value_ + ";");
            strBuilder.AppendLine("CAP_VOL_TENOR=" + CapMarketData_.Tenor_ + ";");
            strBuilder.AppendLine("CAP_VOL_STRIKE=" + CapMarketData_.Strike_ + ";");
            strBuilder.AppendLine("REF_INDEX=" + CapMarketData_.RefIndex_ + ";");

            return strBuilder.ToString();
        }

        /// <summary>
        /// Reads back the keys written by build_contents, except CALIBRATION_TOOL_TYPE, into
        /// CapMarketData_.
        /// </summary>
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            this.Using_ = KeyMap_["CALIBRATION_TOOL_USE"].ToBool();

            this.CapMarketData_.Tenor_ = KeyMap_["CAP_VOL_TENOR"].Value_;
            this.CapMarketData_.Value_ = KeyMap_["CAP_VOL_VALUE"].ToDouble();
            this.CapMarketData_.Strike_ = KeyMap_["CAP_VOL_STRIKE"].ToDouble();
            this.CapMarketData_.RefIndex_ = KeyMap_["REF_INDEX"].Value_;
        }


    }
}
