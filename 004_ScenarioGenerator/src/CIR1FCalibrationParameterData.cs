/*
 * Holds the four calibrated parameters R0, ALPHA, LONGTERM and SIGMA of this model, together with
 * the inherited list of calibration tools. It moves them between parsed text input, JSON results
 * from the calibrator and a WPF view. The constructor fixes each parameter's name and label.
 * build_contents and editor_build write and read the parameters. The two JSON loaders fill in
 * results, and copy_parameter takes results from another instance of this class.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScenarioGenerator
{
    public class CIR1FCalibrationParameterData : CalibrationParameterData
    {
        /// <summary>
        /// The Name_ values match the literal keys that the JSON loaders below look up, so a rename
        /// has to change both places together.
        /// </summary>
        public CIR1FCalibrationParameterData()
        {
            R0_ = new CalibrationParaValue();
            R0_.Name_ = "R0";
            R0_.LabelName_ = SystemVariable.LabelName.InitialRate_;
            R0_.LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_;
            Alpha_ = new CalibrationParaValue();
            Alpha_.Name_ = "ALPHA";
            Alpha_.LabelName_ = SystemVariable.LabelName.MeanReverting_;
            Alpha_.LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_;
            LongTerm_ = new CalibrationParaValue();
            LongTerm_.Name_ = "LONGTERM";
            LongTerm_.LabelName_ = SystemVariable.LabelName.LongTermRate_;
            LongTerm_.LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_;
            Sigma_ = new CalibrationParaValue();
            Sigma_.Name_ = "SIGMA";
            Sigma_.LabelName_ = SystemVariable.LabelName.Volatility_;
            Sigma_.LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_;
        }

        public CalibrationParaValue R0_ { get; set; }
        public CalibrationParaValue Alpha_ { get; set; }
        public CalibrationParaValue LongTerm_ { get; set; }
        public CalibrationParaValue Sigma_ { get; set; }
        /// <summary>
        /// Fit error of the latest iteration, read from the top-level "err" field in
        /// load_iterationresult_from_json.
        /// </summary>
        public double Err_ { get; set; }
        /// <summary>
        /// Appends the four parameter blocks in the fixed order R0, ALPHA, LONGTERM, SIGMA, then
        /// one block per calibration tool in list order. No separator is added here, so any
        /// separation comes from the pieces themselves. Tools appear only if the list was filled
        /// first, by the owning view model's get_calibrationtool_from_marketdatavm or by
        /// copy_parameter.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            
            StringBuilder sb = new StringBuilder();
            
            
            
            sb.Append(R0_.build_contents(buildError));
            sb.Append(Alpha_.build_contents(buildError));
            sb.Append(LongTerm_.build_contents(buildError));
            sb.Append(Sigma_.build_contents(buildError));
            foreach (CalibrationTool ct in CalibrationToolList_)
            {
                sb.Append(ct.build_contents(buildError));
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Restores only the four parameters from parsed key/value input and leaves the tool list
        /// as it is.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {

            R0_.editor_build(KeyMap);
            Alpha_.editor_build(KeyMap);
            LongTerm_.editor_build(KeyMap);
            Sigma_.editor_build(KeyMap);
        }

        public override System.Windows.Controls.Control view()
        {
            CIR1FCalibrationParameterDataView view = new CIR1FCalibrationParameterDataView();
            view.read_data(this);
            return view;
        }

        /// <summary>
        /// If "calibrated_parameter" is absent, the cast yields null and the first lookup throws.
        /// Tool results are then loaded by the base class from the whole json, not from jp.
        /// </summary>
        public override void load_result_from_json(JObject json)
        {
            //calibrated_parameter
            JObject jp = (JObject)json["calibrated_parameter"];
            R0_.load_from_json((JObject)jp["R0"]);
            Alpha_.load_from_json((JObject)jp["ALPHA"]);
            LongTerm_.load_from_json((JObject)jp["LONGTERM"]);
            Sigma_.load_from_json((JObject)jp["SIGMA"]);

            load_result_tool_from_json(json);
        }

        /// <summary>
        /// Per-iteration update: only ResultValue_ of each parameter is set, taken from the
        /// "parameter" object, and Err_ comes from the top-level "err". Each of these keys must be
        /// present and numeric.
        /// </summary>
        public override void load_iterationresult_from_json(JObject json)
        {
            JObject jp = (JObject)json["parameter"];
            R0_.ResultValue_ = (double)jp["R0"];
            Alpha_.ResultValue_ = (double)jp["ALPHA"];
            LongTerm_.ResultValue_ = (double)jp["LONGTERM"];
            Sigma_.ResultValue_ = (double)jp["SIGMA"];
            Err_ = (double)json["err"];
            load_iterationresult_tools_from_json(json);
        }

        /// <summary>
        /// Expects another CIR1FCalibrationParameterData; for any other type the as cast gives null
        /// and the first access throws. Only result values are taken, and the tool list is cleared
        /// and refilled with the source's tools in their order.
        /// </summary>
        public override void copy_parameter(CalibrationParameterData parameter)
        {
            CIR1FCalibrationParameterData src = parameter as CIR1FCalibrationParameterData;
            R0_.ResultValue_ = src.R0_.ResultValue_;
            Alpha_.ResultValue_ = src.Alpha_.ResultValue_;
            LongTerm_.ResultValue_ = src.LongTerm_.ResultValue_;
            Sigma_.ResultValue_ = src.Sigma_.ResultValue_;
            CalibrationToolList_.Clear();
            foreach (CalibrationTool ct in src.CalibrationToolList_)
            {
                CalibrationToolList_.Add(ct);
            }
        }

    }
}
