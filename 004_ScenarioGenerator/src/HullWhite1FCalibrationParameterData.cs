/*
 * Holds three term-structure curves, labelled fitting, mean reversion and volatility, plus the
 * inherited list of calibration tools. Build and editor calls go to each curve in a fixed order.
 * JSON results are written back into the curves and tools, and copy_parameter pulls point lists
 * from another instance of this class.
 */
using InsuranceHedge;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class HullWhite1FCalibrationParameterData : CalibrationParameterData
    {
        public HullWhite1FCalibrationParameterData()
        {
            FittingCurve_ = new CalibrationParaTsCurve { Name_ = "FITTING", LabelName_ = SystemVariable.LabelName.FittingCurve_ };

            ParaAlphaCurve_ = new CalibrationParaTsCurve { Name_ = "ALPHA", LabelName_ = SystemVariable.LabelName.MeanReverting_ };/// 평균회귀
            ParaSigmaCurve_ = new CalibrationParaTsCurve { Name_ = "SIGMA", LabelName_ = SystemVariable.LabelName.Volatility_ };    /// 변동성
        }

        public CalibrationParaTsCurve FittingCurve_ { get; set; }

        public CalibrationParaTsCurve ParaAlphaCurve_ { get; set; }
        public CalibrationParaTsCurve ParaSigmaCurve_ { get; set; }

        /// <summary>
        /// Error of the latest iteration, set only by load_iterationresult_from_json.
        /// </summary>
        public double Err_ { get; set; }

        /// <summary>
        /// Appends the contents in the order fitting, alpha, sigma, then each tool in list order,
        /// and every part gets the same buildError.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder contents = new StringBuilder();

            contents.Append(FittingCurve_.build_contents(buildError));
            contents.Append(ParaAlphaCurve_.build_contents(buildError));
            contents.Append(ParaSigmaCurve_.build_contents(buildError));

            foreach (CalibrationTool data in CalibrationToolList_)
                contents.Append(data.build_contents(buildError));

            return contents.ToString();
        }
        /// <summary>
        /// Only the three curves receive KeyMap here, and the calibration tools are not passed it.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            FittingCurve_.editor_build(KeyMap);
            ParaAlphaCurve_.editor_build(KeyMap);
            ParaSigmaCurve_.editor_build(KeyMap);
        }
        public override Control view()
        {
            HullWhite1FCalibrationParameterDataView view = new HullWhite1FCalibrationParameterDataView();
            view.read_data(this);
            return view;
        }

        /// <summary>
        /// Curve values come from the "calibrated_parameter" object, whose three curve entries must
        /// be JSON objects. The tools are then loaded from the whole json, not from the nested
        /// object.
        /// </summary>
        public override void load_result_from_json(JObject json)
        {
            JObject result = (JObject)json["calibrated_parameter"];

            FittingCurve_.load_from_json((JObject)result["fitting_curve"]);
            ParaAlphaCurve_.load_from_json((JObject)result["alpha_curve"]);
            ParaSigmaCurve_.load_from_json((JObject)result["sigma_curve"]);

            load_result_tool_from_json(json);
        }
        /// <summary>
        /// Results are positional: entry i of the "alpha_curve" and "sigma_curve" arrays fills
        /// ResultValue_ of point i. Each array therefore needs at least as many entries as the
        /// curve has points. The fitting curve is not touched here.
        /// </summary>
        public override void load_iterationresult_from_json(JObject json)
        {
            JObject parameter = (JObject)json["parameter"];

            for (int i = 0; i < ParaAlphaCurve_.CalibrationParaTsCurveData_.Count; ++i)
            {
                ParaAlphaCurve_.CalibrationParaTsCurveData_[i].ResultValue_ = (double)parameter["alpha_curve"][i];
            }
            for (int i = 0; i < ParaSigmaCurve_.CalibrationParaTsCurveData_.Count; ++i)
            {
                ParaSigmaCurve_.CalibrationParaTsCurveData_[i].ResultValue_ = (double)parameter["sigma_curve"][i];
            }

            Err_ = (double)json["err"];

            load_iterationresult_tools_from_json(json);
        }

        /// <summary>
        /// Clears and refills the alpha points, sigma points and tool list from the given
        /// parameter, keeping the source order. The fitting curve keeps its own points.
        /// </summary>
        public override void copy_parameter(CalibrationParameterData parameter)
        {
            HullWhite1FCalibrationParameterData hw_parameterdata = parameter as HullWhite1FCalibrationParameterData;

            ParaAlphaCurve_.CalibrationParaTsCurveData_.Clear();
            foreach (var data in hw_parameterdata.ParaAlphaCurve_.CalibrationParaTsCurveData_)
            {
                ParaAlphaCurve_.CalibrationParaTsCurveData_.Add(data);
            }

            ParaSigmaCurve_.CalibrationParaTsCurveData_.Clear();
            foreach (var data in hw_parameterdata.ParaSigmaCurve_.CalibrationParaTsCurveData_)
            {
                ParaSigmaCurve_.CalibrationParaTsCurveData_.Add(data);
            }

            this.CalibrationToolList_.Clear();
            foreach (var tooldata in hw_parameterdata.CalibrationToolList_)
            {
                CalibrationToolList_.Add(tooldata);
            }
        }
    }
}
