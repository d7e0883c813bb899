/*
 * Configures the Vasicek one-factor short-rate process on top of CIR1FModel, reusing its R0_,
 * Alpha_, LongTerm_ and Sigma_ references and its calculation view model. The constructor sets
 * identity fields, the calibration result folder, the predefined calculations and a description.
 * setParameter copies a parameter set's selected data into the four references, and
 * load_json_template clears their variable links before loading defaults. get_parameter returns an
 * empty VasicekModelParameter tagged with the model type. ExpVasicek1FModel derives from this
 * class and overrides its three methods.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    /// <summary>
    /// Process Vasicek 1F processes
    /// </summary>
    public class Vasicek1FModel : CIR1FModel
    {
        /// <summary>
        /// AvailableTypes_ is not set here, so the selectable calculation types stay as the
        /// CIR1FModel constructor left them.
        /// </summary>
        public Vasicek1FModel()
        {
            BuiltInName_ = "Vasicek1F";
            SectionName_ = "Vasicek1F_Process";
            ProcessModelName_ = "Vasicek1F";
            JsonParaTemplateName_ = "template_vasicek";
            Model_Type_ = ModelType.Vasicek1F;
            MeasureEnum_ = MeasureEnum.Neutral;
            Image_ = Application.Current.TryFindResource(@"vasicek_section_icon") as BitmapImage;

            // Built by plain string concatenation, so CaliResultPath_ is expected without a
            // trailing separator; DirectoryInfo only describes the folder and does not create it.
            MarketConsistentCalibrationViewModel_.CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_ + @"\model\vasicek\mc");

            CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>()
            {
                new DriftCalculation()
                {
                    LatexText_ = LatexFormula.Vasicek1F.Drift
                },
                new SigmaCalculation()
                {
                    LatexText_ = LatexFormula.Vasicek1F.Sigma
                },
                new RandomZCalculation()
                {
                    LatexText_ = LatexFormula.Vasicek1F.RandomZ
                },
                new ForwardRateCalculation()
                {
                    LatexText_ = LatexFormula.Vasicek1F.ForwardRate
                }
            };

            Description_ = @"The Vasicek model is a mathematical model describing the evolution of interest rates. " +
                @"It is a type of one-factor short rate model as it describes interest rate movements as driven by only one source of market risk. " +
                @"The model can be used in the valuation of interest rate derivatives, and has also been adapted for credit markets. " +
                @"It was introduced in 1977 by Oldřich Vašíček, and can be also seen as a stochastic investment model";
        }

        public override void setParameter(ModelParameter parameter)
        {
            // The argument must be a VasicekModelParameter: the as-cast gives null for any other
            // type, and reading SelectedParameterData_ then throws.
            VasicekModelParameter remote = parameter as VasicekModelParameter;

            R0_.Value_ = remote.SelectedParameterData_.R0_;
            Alpha_.Value_ = remote.SelectedParameterData_.Alpha_;
            LongTerm_.Value_ = remote.SelectedParameterData_.LongTerm_;
            Sigma_.Value_ = remote.SelectedParameterData_.Sigma_;
        }

        public override void load_json_template()
        {
            VasicekModelParameter defaultSet = new VasicekModelParameter();

            // Each reference is pointed at a new variable named None before the template values
            // are applied, so no previously linked variable stays attached.
            R0_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Alpha_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            LongTerm_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Sigma_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };

            defaultSet.load_json_template(JsonParaTemplateName_);
            setParameter(defaultSet);

            // Runs after setParameter so the calibration view model receives this model with the
            // template values already set.
            MarketConsistentCalibrationViewModel_.copyParameter(this);
        }

        public override ModelParameter get_parameter()
        {
            return new VasicekModelParameter()
            {
                ModelType_ = model_Type_
            };
        }
    }
}
