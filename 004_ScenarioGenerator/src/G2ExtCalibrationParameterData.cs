/*
 * Holds the calibration parameters of this model, namely a fitting term-structure curve plus
 * ALPHA1, ALPHA2, SIGMA1, SIGMA2 and CORR, together with the inherited calibration tool list. It
 * writes them as text, reads them back from parsed input and JSON results, and shows them in a WPF
 * view. The iteration loader and copy_parameter update only the five scalar parameters, not the
 * curve.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScenarioGenerator
{
    public class G2ExtCalibrationParameterData : CalibrationParameterData
    {
        /// <summary>
        /// Only Name_ is set on each parameter. The JSON loader looks the curve up under
        /// "fitting_curve" rather than under its name "FITTING", while the scalar keys match their
        /// names.
        /// </summary>
        public G2ExtCalibrationParameterData() : base()
        {
            FittingCurve_ = new CalibrationParaTsCurve();
            FittingCurve_.Name_ = "FITTING";
            Alpha1_ = new CalibrationParaValue();
            Alpha1_.Name_ = "ALPHA1";
            Alpha2_ = new CalibrationParaValue();
            Alpha2_.Name_ = "ALPHA2";
            Sigma1_ = new CalibrationParaValue();
            Sigma1_.Name_ = "SIGMA1";
            Sigma2_ = new CalibrationParaValue();
            Sigma2_.Name_ = "SIGMA2";
            Corr_ = new CalibrationParaValue();
            Corr_.Name_ = "CORR";
        }

        public CalibrationParaTsCurve FittingCurve_ { get; set; }

        public CalibrationParaValue Alpha1_ { get; set; }
        public CalibrationParaValue Alpha2_ { get; set; }
        public CalibrationParaValue Sigma1_ { get; set; }
        public CalibrationParaValue Sigma2_ { get; set; }
        public CalibrationParaValue Corr_ { get; set; }

        /// <summary>
        /// Fit error of the latest iteration, from the top-level "err" field.
        /// </summary>
        public double Err_ { get; set; }
        /// <summary>
        /// Writes the fitting curve first, then ALPHA1, ALPHA2, SIGMA1, SIGMA2 and CORR, then one
        /// block per tool in list order, with no separators added here.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            
            StringBuilder sb = new StringBuilder();
            
            sb.Append(FittingCurve_.build_contents(buildError));
            sb.Append(Alpha1_.build_contents(buildError));
            sb.Append(Alpha2_.build_contents(buildError));
            sb.Append(Sigma1_.build_contents(buildError));
            sb.Append(Sigma2_.build_contents(buildError));
            sb.Append(Corr_.build_contents(buildError));
            foreach (CalibrationTool ct in CalibrationToolList_)
            {
                sb.Append(ct.build_contents(buildError));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Restores the curve and all five values from parsed input and leaves the tool list
        /// unchanged.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            FittingCurve_.editor_build(KeyMap);
            Alpha1_.editor_build(KeyMap);
            Alpha2_.editor_build(KeyMap);
            Sigma1_.editor_build(KeyMap);
            Sigma2_.editor_build(KeyMap);
            Corr_.editor_build(KeyMap);
        }

        public override System.Windows.Controls.Control view()
        {
            G2ExtCalibrationParameterDataView view = new G2ExtCalibrationParameterDataView();
            view.read_data(this);
            return view;
        }

        /// <summary>
        /// A missing "calibrated_parameter" object makes jp null, and the first lookup throws. Tool
        /// results are loaded by the base class from the full json.
        /// </summary>
        public override void load_result_from_json(JObject json)
        {
            JObject jp = (JObject)json["calibrated_parameter"];
            FittingCurve_.load_from_json((JObject)jp["fitting_curve"]);
            Alpha1_.load_from_json((JObject)jp["ALPHA1"]);
            Alpha2_.load_from_json((JObject)jp["ALPHA2"]);
            Sigma1_.load_from_json((JObject)jp["SIGMA1"]);
            Sigma2_.load_from_json((JObject)jp["SIGMA2"]);
            Corr_.load_from_json((JObject)jp["CORR"]);

            load_result_tool_from_json(json);
        }

        /// <summary>
        /// Per iteration, only the five scalar results and Err_ are set; the "parameter" object is
        /// not read for the curve. Each key must be present and numeric.
        /// </summary>
        public override void load_iterationresult_from_json(JObject json)
        {
            JObject jp = (JObject)json["parameter"];
            Alpha1_.ResultValue_ = (double)jp["ALPHA1"];
            Alpha2_.ResultValue_ = (double)jp["ALPHA2"];
            Sigma1_.ResultValue_ = (double)jp["SIGMA1"];
            Sigma2_.ResultValue_ = (double)jp["SIGMA2"];
            Corr_.ResultValue_ = (double)jp["CORR"];
            Err_ = (double)json["err"];
            load_iterationresult_tools_from_json(json);
        }

        /// <summary>
        /// Expects another G2ExtCalibrationParameterData; any other type makes src null and the
        /// first access throws. It copies the five scalar results, leaves FittingCurve_ as it is,
        /// and replaces the tool list with the source's tools in order.
        /// </summary>
        public override void copy_parameter(CalibrationParameterData parameter)
        {
            G2ExtCalibrationParameterData src = parameter as G2ExtCalibrationParameterData;
            Alpha1_.ResultValue_ = src.Alpha1_.ResultValue_;
            Alpha2_.ResultValue_ = src.Alpha2_.ResultValue_;
            Sigma1_.ResultValue_ = src.Sigma1_.ResultValue_;
            Sigma2_.ResultValue_ = src.Sigma2_.ResultValue_;
            Corr_.ResultValue_ = src.Corr_.ResultValue_;
            CalibrationToolList_.Clear();
            foreach (CalibrationTool ct in src.CalibrationToolList_)
            {
                CalibrationToolList_.Add(ct);
            }
        }
    }
}
