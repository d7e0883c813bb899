/*
 * View model for market-consistent calibration of this model against either cap or swaption market
 * data, chosen by CurrentTool_. build_contents writes the tool name, that source's discount curve
 * and the parameter block. get_calibrationtool_from_marketdatavm copies that source's tools into
 * ParameterData_, so it must run before build_contents for the tools to be written. copyParameter
 * seeds the parameters from a model, and editor_build restores the tool choice and the parameters.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Permissions;

namespace ScenarioGenerator
{
    public class CIR1FExtParameterMarketConsistentCalibrationViewModel : IRParameterCalibrationViewModel
    {
        /// <summary>
        /// The results view model gets its own parameter data instance, separate from
        /// ParameterData_, and reads from the model\cir1fext\mc folder under CaliResultPath_.
        /// </summary>
        public CIR1FExtParameterMarketConsistentCalibrationViewModel()
        {
            CapMarketDataCalibrationViewModel_ = new CapMarketDataCalibrationViewModel();
            SwaptionMarketDataCalibrationViewModel_ = new SwaptionMarketDataCalibrationViewModel();
            CurrentTool_ = "Cap";
            ParameterData_ = new CIR1FExtCalibrationParameterData();
            CalibrationResultsViewModel_ = new CalibrationResultsViewModel();
            CalibrationResultsViewModel_.CalibrationParameterData_ = new CIR1FExtCalibrationParameterData();
            CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_+"\\model\\cir1fext\\mc");

            CalibrateCommand_ = new CalibrateCommand(this);
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            // Example: the default "Cap" writes CALIBRATION_TOOL=CAP; followed by the cap discount
            // curve. Any value other than "CAP" in any case falls to the swaption branch.
            sb.AppendLine("CALIBRATION_TOOL=" + CurrentTool_.ToString().ToUpper() + ";");
            if (CurrentTool_.ToUpper() == "CAP")
            {
                sb.AppendLine(CapMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));
            }
            else
            {
                sb.AppendLine(SwaptionMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));
            }

            sb.AppendLine(ParameterData_.build_contents(buildError));
            return sb.ToString();
        }

        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // The dictionary indexer throws when CALIBRATION_TOOL is absent. The uppercase value
            // written by build_contents still matches, because every check uses ToUpper.
            CurrentTool_ = KeyMap["CALIBRATION_TOOL"].Value_;
            ParameterData_.editor_build(KeyMap);
        }

        /// <summary>
        /// Expects a CIR1FExtModel; any other type makes model null and the first access throws.
        /// Both the initial and the result values take the model's Value_, so until a calibration
        /// runs the result equals the start point.
        /// </summary>
        public override void copyParameter(ProcessModel pm)
        {
            CIR1FExtModel model = pm as CIR1FExtModel;
            CIR1FExtCalibrationParameterData para = ParameterData_ as CIR1FExtCalibrationParameterData;
            para.R0_.InitialValue_ = model.R0_.Value_;
            para.Alpha_.InitialValue_ = model.Alpha_.Value_;
            para.Sigma_.InitialValue_ = model.Sigma_.Value_;
            para.LongTerm_.InitialValue_ = model.LongTerm_.Value_;
            para.R0_.ResultValue_ = model.R0_.Value_;
            para.Alpha_.ResultValue_ = model.Alpha_.Value_;
            para.Sigma_.ResultValue_ = model.Sigma_.Value_;
            para.LongTerm_.ResultValue_ = model.LongTerm_.Value_;
        }

        /// <summary>
        /// Clears and refills the list on each call, so switching tools and calling again replaces
        /// the earlier tools instead of adding to them.
        /// </summary>
        public override void get_calibrationtool_from_marketdatavm()
        {
            ParameterData_.CalibrationToolList_.Clear();
            if (CurrentTool_.ToUpper() == "CAP")
            {
                List<CalibrationTool> lct = CapMarketDataCalibrationViewModel_.get_calibrationTool();
                foreach (CalibrationTool ct in lct)
                {
                    ParameterData_.CalibrationToolList_.Add(ct);
                }
           
            }
            else
            {
                List<CalibrationTool> lct = SwaptionMarketDataCalibrationViewModel_.get_calibrationTool();
                foreach (CalibrationTool ct in lct)
                {
                    ParameterData_.CalibrationToolList_.Add(ct);
                }
         
            }
        }
    }
}
