/*
 * Configures the exponential Vasicek one-factor process as a variant of Vasicek1FModel. The
 * constructor replaces the inherited identity fields, icon, calibration result folder and
 * calculation lists. The parameter methods reuse the inherited R0_, Alpha_, LongTerm_ and Sigma_
 * references. load_json_template resets those references, fills them from the default template
 * through setParameter, and then hands the model to the calibration view model. get_parameter
 * supplies the matching empty parameter type.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class ExpVasicek1FModel : Vasicek1FModel
    {
        /// <summary>
        /// Runs after the Vasicek1FModel and CIR1FModel constructors, so each assignment here
        /// overwrites the value they set; Description_ is not reassigned and keeps the Vasicek
        /// text.
        /// </summary>
        public ExpVasicek1FModel()
        {
            BuiltInName_ = "ExpVasicek1F";
            SectionName_ = "ExpVasicek1F_Process";
            ProcessModelName_ = "ExpVasicek1F";
            JsonParaTemplateName_ = "template_expvasicek";
            Model_Type_ = ModelType.ExpVasicek1F;
            MeasureEnum_ = MeasureEnum.Neutral;
            Image_ = Application.Current.TryFindResource(@"expvasicek_section_icon") as BitmapImage;

            MarketConsistentCalibrationViewModel_.CalibrationResultsViewModel_.DataDir_ = new DirectoryInfo(SystemVariable.CaliResultPath_ + @"\model\expvasicek\mc");

            // Replaces the inherited list, so only the two bond calculation types can be selected.
            CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>()
            {
                Calculation.CalcType.FixedBond,
                Calculation.CalcType.FloatingBond,
            };

            // Replaced outright rather than extended, so the four Vasicek entries set by the base
            // constructor are dropped in favour of these six.
            CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>()
            {
                new ExpectationCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.Expectation
                },
                new StdVariationCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.StdVariation
                },
                new DriftCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.Drift
                },
                new SigmaCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.Sigma
                },
                new RandomZCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.RandomZ
                },
                new ForwardRateCalculation()
                {
                    LatexText_ = LatexFormula.ExpVasicek1F.ForwardRate
                }
            };
        }

        public override void setParameter(ModelParameter parameter)
        {
            // The argument must be an ExpVasicekModelParameter: the as-cast yields null for any
            // other type, and the next line then throws.
            ExpVasicekModelParameter remote = parameter as ExpVasicekModelParameter;

            R0_.Value_ = remote.SelectedParameterData_.R0_;
            Alpha_.Value_ = remote.SelectedParameterData_.Alpha_;
            LongTerm_.Value_ = remote.SelectedParameterData_.LongTerm_;
            Sigma_.Value_ = remote.SelectedParameterData_.Sigma_;
        }

        public override void load_json_template()
        {
            ExpVasicekModelParameter defaultSet = new ExpVasicekModelParameter();

            R0_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Alpha_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            LongTerm_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Sigma_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };

            defaultSet.load_json_template(JsonParaTemplateName_);
            setParameter(defaultSet);

            MarketConsistentCalibrationViewModel_.copyParameter(this);
        }

        public override ModelParameter get_parameter()
        {
            return new ExpVasicekModelParameter()
            {
                ModelType_ = model_Type_
            };
        }
    }
}
