/*
 * Sets up a Black Karasinski one-factor rate process by reusing everything from its Hull-White
 * base class. It changes only the identity, the icon, the calibration results folder, the
 * calculation lists and the parameter type. The base constructor runs first and builds the
 * fitting, alpha and sigma curves and the calibration view model; this constructor then overwrites
 * the base's names and lists. load_json_template passes a BK1FModelParameter through setParameter
 * and then into the calibration view model. get_parameter hands out an empty parameter of the same
 * type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;

using InsuranceHedge;
using InstrumentMx;
using Newtonsoft.Json;
using OxyPlot;

using ScenarioGenerator;

namespace ScenarioGenerator
{
    public class BK1FModel : HullWhite1FactorModel
    {
        public BK1FModel()
        {
            // These assignments replace the HW1F values the base constructor has just set;
            // JsonParaTemplateName_ decides which template load_json_template reads.
            this.BuiltInName_ = "BK1F";
            this.SectionName_ = "BK1F_Process";
            this.ProcessModelName_ = "Black Karasinski 1 Factor";
            this.JsonParaTemplateName_ = "template_bk1f";

            this.Model_Type_ = ModelType.BK1F;
            this.MeasureEnum_ = MeasureEnum.Neutral;

            //view icon
            this.Image_ = Image_ = Application.Current.TryFindResource("bk_section_icon") as System.Windows.Media.Imaging.BitmapImage;
            // This calibration view model is the one the base constructor created, so only its
            // results folder is redirected to the bk1f subfolder.
            this.MarketConsistentCalibrationViewModel_.CalibrationResultsViewModel_.DataDir_ = new System.IO.DirectoryInfo(SystemVariable.CaliResultPath_ + "\\model\\bk1f\\mc");

            // Replaces the base list, so the spot rate, forward rate and discount factor
            // calculations are not offered for this model.
            this.CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType> { Calculation.CalcType.FixedBond,
                                                                                          Calculation.CalcType.FloatingBond
                                                                                        };
            this.CalculationViewModel_.PredefindedCalculation_ = new List<Calculation> { new DriftCalculation { LatexText_ = LatexFormula.BK1F.Drift },
                                                                  new SigmaCalculation { LatexText_ = LatexFormula.BK1F.Sigma },
                                                                  new RandomZCalculation { LatexText_ = LatexFormula.BK1F.RandomZ },
                                                                  new ForwardRateCalculation {LatexText_ = LatexFormula.ExpVasicek1F.ForwardRate},
                                                                };
            this.Description_ = "the Black–Karasinski model is a mathematical model of the term structure of interest rates. It is a one-factor model as it describes interest rate movements as driven by a single source of randomness. It belongs to the class of no-arbitrage models, i.e. it can fit today's zero-coupon bond prices, and in its most general form, today's prices for a set of caps, floors or European swaptions. The model was introduced by Fischer Black and Piotr Karasinski in 1991";
        }

        public override void setParameter(ModelParameter parameter)
        {
            // Requires a BK1FModelParameter: any other type makes the cast null, and the next line
            // throws NullReferenceException.
            BK1FModelParameter hestonParameter = parameter as BK1FModelParameter;
            this.FittingCurve_.setCurveData(hestonParameter.FittingCurve_.YieldTsCurveData_);
            this.ParameterAlphaCurve_.setParaData(hestonParameter.AlphaCurve_.ParaTsCurveData_);
            this.ParameterSigmaCurve_.setParaData(hestonParameter.SigmaCurve_.ParaTsCurveData_);
        }

        public override void load_json_template()
        {
            // Each curve's reference is reset to a new variable named None before the template
            // values are applied. copyParameter runs last, so whatever it reads from this model
            // already holds the template values.
            BK1FModelParameter hw1fParameter = new BK1FModelParameter();

            //JSON default setting
            this.fittingCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            this.parameterAlphaCurve_.ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "None" };
            this.parameterSigmaCurve_.ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "None" };

            hw1fParameter.load_json_template(this.JsonParaTemplateName_);
            this.setParameter(hw1fParameter);
            this.MarketConsistentCalibrationViewModel_.copyParameter(this);
        }

        public override ModelParameter get_parameter()
        {
            return new BK1FModelParameter() { ModelType_ = this.model_Type_ };
        }
    }
}
