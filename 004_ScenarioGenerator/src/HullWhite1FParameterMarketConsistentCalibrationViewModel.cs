/*
 * View model for Hull-White one-factor market-consistent calibration. It holds cap and swaption
 * market-data view models, the parameter data, and a results view model that reads from
 * model\hw1f\mc under CaliResultPath_. CurrentTool_ chooses which market data feeds both the built
 * input text and the calibration tool list. copyParameter seeds the alpha and sigma curve points
 * from a model. get_calibrationtool_from_marketdatavm refills the tool list. build_contents and
 * editor_build write and read the CALIBRATION_TOOL key together with the parameter data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ScenarioGenerator
{
    /// <summary>
    /// HW1F 모델 캘리브레이션 파라미터의 뷰모델이다.
    /// </summary>
    public class HullWhite1FParameterMarketConsistentCalibrationViewModel : IRParameterCalibrationViewModel
    {
        public HullWhite1FParameterMarketConsistentCalibrationViewModel()
            : base()
        {
            CapMarketDataCalibrationViewModel_ = new CapMarketDataCalibrationViewModel();
            SwaptionMarketDataCalibrationViewModel_ = new SwaptionMarketDataCalibrationViewModel();

            // Every check upper-cases CurrentTool_, so "Cap" and "CAP" act the same.
            CurrentTool_ = "Cap";

            ParameterData_ = new HullWhite1FCalibrationParameterData();
            CalibrationResultsViewModel_ = new CalibrationResultsViewModel { CalibrationParameterData_ = new HullWhite1FCalibrationParameterData() };
            CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_ + @"\model\hw1f\mc");
            CalibrateCommand_ = new CalibrateCommand(this);
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder contents = new StringBuilder();
            // With CurrentTool_ set to "Cap", this line writes CALIBRATION_TOOL=CAP; as the first
            // line.
            contents.AppendLine("CALIBRATION_TOOL=" + CurrentTool_.ToString().ToUpper() + ";");

			// 캡과 스왑션 데이터는 하나만 빌드한다.
			if ( CurrentTool_.ToUpper() == "CAP" )
				contents.AppendLine(CapMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));
			else
				contents.AppendLine(SwaptionMarketDataCalibrationViewModel_.DiscountCurve_.build_contents(buildError));

            // The parameter data follows the single discount curve chosen above.
            contents.AppendLine(ParameterData_.build_contents(buildError));

            return contents.ToString();
        }

        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // The Dictionary indexer throws KeyNotFoundException when the input has no
            // CALIBRATION_TOOL key. The stored value stays upper case, which the ToUpper checks
            // still accept.
            CurrentTool_ = KeyMap["CALIBRATION_TOOL"].Value_;
            ParameterData_.editor_build(KeyMap);
        }

        /// <summary>
        /// pm must be a HullWhite1FactorModel. The lists are cleared first so that seeding again
        /// does not append duplicate tenors. Each model rate becomes the initial and the result value,
        /// as CIR1F seeds them, so Apply before any calibration keeps the model's values; model
        /// tenor order is kept.
        /// </summary>
        public override void copyParameter(ProcessModel pm)
        {
            // Any other model type gives null here, and the Clear calls below then throw.
            HullWhite1FactorModel mdl = pm as HullWhite1FactorModel;
            HullWhite1FCalibrationParameterData data = ParameterData_ as HullWhite1FCalibrationParameterData;

            data.ParaAlphaCurve_.CalibrationParaTsCurveData_.Clear();
            data.ParaSigmaCurve_.CalibrationParaTsCurveData_.Clear();

            // For example, an alpha curve with tenors 1 and 5 gives two calibration items with
            // those tenors, in that order.
            foreach ( ParaTsCurveData calib in mdl.ParameterAlphaCurve_.ParaTsCurveData_ )
            {
                CalibrationParaTsCurveData item = new CalibrationParaTsCurveData();
                item.InitValue_ = calib.Rate_;
                item.ResultValue_ = calib.Rate_;
                item.Tenor_ = calib.Tenor_;
                data.ParaAlphaCurve_.CalibrationParaTsCurveData_.Add(item);
            }

            foreach ( ParaTsCurveData calib in mdl.ParameterSigmaCurve_.ParaTsCurveData_ )
            {
                CalibrationParaTsCurveData item = new CalibrationParaTsCurveData();
                item.InitValue_ = calib.Rate_;
                item.ResultValue_ = calib.Rate_;
                item.Tenor_ = calib.Tenor_;
                data.ParaSigmaCurve_.CalibrationParaTsCurveData_.Add(item);
            }
        }

        public override void get_calibrationtool_from_marketdatavm()
        {
            // The list is emptied first, so switching tools and calling again never mixes caplets
            // with swaptions.
            ParameterData_.CalibrationToolList_.Clear();
            // Any tool other than CAP, whatever its case, takes the swaption branch.
            if ( CurrentTool_.ToUpper() == "CAP" )
            {
                List<CalibrationTool> caplets = CapMarketDataCalibrationViewModel_.get_calibrationTool();

                foreach ( CalibrationTool caplet in caplets )
                {
                    ParameterData_.CalibrationToolList_.Add(caplet);
                }
            }
            else
            {
                List<CalibrationTool> swaptions = SwaptionMarketDataCalibrationViewModel_.get_calibrationTool();
                foreach ( CalibrationTool swaption in swaptions )
                {
                    ParameterData_.CalibrationToolList_.Add(swaption);
                }
            }
        }

    }
}
