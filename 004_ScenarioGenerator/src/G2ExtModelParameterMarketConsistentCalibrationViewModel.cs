/*
 * Calibration view model for the G2Ext model. It reuses the Hull-White one-factor
 * market-consistent calibration flow of its base class, but swaps in G2Ext parameter data and its
 * own results directory. copyParameter seeds the five G2Ext parameters from an existing model.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxyPlot;
using System.IO;

namespace ScenarioGenerator
{
    /// <summary>
    /// G2Ext  모델 캘리브레이션 파라미터의 뷰모델이다.
    /// </summary>
    public class G2ExtModelParameterMarketConsistentCalibrationViewModel : HullWhite1FParameterMarketConsistentCalibrationViewModel
    {
        public G2ExtModelParameterMarketConsistentCalibrationViewModel()
        : base()
        {
            // The base constructor has already created Hull-White parameter data and a results
            // view model, and these lines replace them. After this, ParameterData_ holds a
            // G2ExtCalibrationParameterData, which copyParameter casts back to.
            ParameterData_ = new G2ExtCalibrationParameterData();
            CalibrationResultsViewModel_ = new CalibrationResultsViewModel { CalibrationParameterData_ = new G2ExtCalibrationParameterData() };
            // Results for this model are read from the model\g2ext\mc folder under
            // CaliResultPath_, apart from the hw1f folder the base class sets.
            CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_ + @"\model\g2ext\mc");
        }

        /// <summary>
        /// pm must be a G2ExtModel. The initial and the result values are seeded, as CIR1F does.
        /// </summary>
        public override void copyParameter(ProcessModel pm)
        {
            // The as cast gives null for any other model type, and the first assignment below then
            // throws.
            G2ExtModel mdl = pm as G2ExtModel;
            G2ExtCalibrationParameterData data = ParameterData_ as G2ExtCalibrationParameterData;
            
            data.Alpha1_.InitialValue_ = mdl.Alpha1_.Value_;
            data.Alpha2_.InitialValue_ = mdl.Alpha2_.Value_;

            data.Sigma1_.InitialValue_ = mdl.Sigma1_.Value_;
            data.Sigma2_.InitialValue_ = mdl.Sigma2_.Value_;

            data.Corr_.InitialValue_ = mdl.Corr_.Value_;

            // Copying the same values into the result fields means the shown results match the
            // model until a calibration run overwrites them.
            data.Alpha1_.ResultValue_ = mdl.Alpha1_.Value_;
            data.Alpha2_.ResultValue_ = mdl.Alpha2_.Value_;
            data.Sigma1_.ResultValue_ = mdl.Sigma1_.Value_;
            data.Sigma2_.ResultValue_ = mdl.Sigma2_.Value_;
            data.Corr_.ResultValue_ = mdl.Corr_.Value_;
        }
    }
}
