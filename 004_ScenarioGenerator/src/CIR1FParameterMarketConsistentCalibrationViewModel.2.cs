using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace ScenarioGenerator
{
    public class CIR1FParameterMarketConsistentCalibrationViewModel : IRParameterCalibrationViewModel
    {
        //Market-Consistent calibration
        public CIR1FParameterMarketConsistentCalibrationViewModel()
            : base()
        {
            CapMarketDataCalibrationViewModel_ = new CapMarketDataCalibrationViewModel();
            SwaptionMarketDataCalibrationViewModel_ = new SwaptionMarketDataCalibrationViewModel();
            this.CurrentTool_ = "Cap";
            ParameterData_ = new CIR1FCalibrationParameterData();
            // Results hold their own parameter instance, separate from ParameterData_.
            CalibrationResultsViewModel_ = new CalibrationResultsViewModel() { CalibrationParameterData_ = new CIR1FCalibrationParameterData() };
            CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_ + "\\model\\cir1f\\mc");
            CalibrateCommand_ = new CalibrateCommand(this);
        }

        /// <summary>
        /// Output order is tool line, then the chosen instrument's discount curve, then parameters.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder s = new StringBuilder();

            // Example: "Cap" is written as "CALIBRATION_TOOL=CAP;".
            s.AppendLine("CALIBRATION_TOOL=" + this.CurrentTool_.ToString().ToUpper() + ";");

            // Any tool other than "CAP" (compared case-insensitively) falls through to the
            // swaption curve.
            if (this.CurrentTool_.ToUpper() == "CAP")
            {
                s.AppendLine(this.CapMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));

            }
            else
            {
                s.AppendLine(this.SwaptionMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));

            }

            s.AppendLine(this.ParameterData_.build_contents(buildError));

            return s.ToString();
        }

        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            ParameterData_.editor_build(KeyMap);
        }

        public override void copyParameter(ProcessModel pm)
        {
            // pm must be a CIR1FModel; otherwise cm is null and the assignments below throw.
            CIR1FModel cm = pm as CIR1FModel;
            CIR1FCalibrationParameterData md = ParameterData_ as CIR1FCalibrationParameterData;

            md.R0_.InitialValue_ = cm.R0_.Value_;
            md.Alpha_.InitialValue_ = cm.Alpha_.Value_;
            md.Sigma_.InitialValue_ = cm.Sigma_.Value_;
            md.LongTerm_.InitialValue_ = cm.LongTerm_.Value_;
            // Result values are seeded too, so they show the existing model before any fit runs.
            md.R0_.ResultValue_ = cm.R0_.Value_;
            md.Alpha_.ResultValue_ = cm.Alpha_.Value_;
            md.Sigma_.ResultValue_ = cm.Sigma_.Value_;
            md.LongTerm_.ResultValue_ = cm.LongTerm_.Value_;

        }

        //Market-Consistent calibration
        public override void get_calibrationtool_from_marketdatavm()
        {
            // Cleared first so repeated calls don't duplicate instruments and the list holds only
            // the current tool's.
            ParameterData_.CalibrationToolList_.Clear();

            // Same rule as build_contents: anything not "CAP" collects swaption instruments.
            if (this.CurrentTool_.ToUpper() == "CAP")
            {
                List<CalibrationTool> ctl = CapMarketDataCalibrationViewModel_.get_calibrationTool();
                foreach (CalibrationTool ct in ctl)
                {
                    ParameterData_.CalibrationToolList_.Add(ct);
                }
            }
            else
            {
                List<CalibrationTool> ctl = SwaptionMarketDataCalibrationViewModel_.get_calibrationTool();
                foreach (CalibrationTool ct in ctl)
                {
                    ParameterData_.CalibrationToolList_.Add(ct);
                }

            }

        }
    }
}
