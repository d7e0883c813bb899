/*
 * Edits a geometric Brownian motion process with constant parameters, held as four value
 * references for initial value, risk-free rate, dividend rate and volatility, plus a calculation
 * list and an expectation graph. The constructor creates these objects, and setParent must then
 * run to attach them to the owning scenario's variables and calculations sections. build_contents
 * turns the model into a [PROCESS] text block by appending each reference's own text. editor_build
 * reads a parsed key map back into the same objects. Values can come from a stored database
 * template, a JSON template or a ModelParameter.
 */
using DatabaseLayer;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class GBMConstViewModel : ProcessModel
    {
        protected ValueRef x0_         = null;

        private   ValueRef rf_;

        private ValueRef dividend_;

        protected ValueRef sigma_;

        public GBMConstViewModel()
        {
            BuiltInName_ = "GBMConst";
            SectionName_ = "GBMConst";
            ProcessModelName_ = "Geometric Brownian Model(Const)";
            Model_Type_ = ModelType.GBM_Const;
            MeasureEnum_ = MeasureEnum.Neutral;
            Image_ = Application.Current.TryFindResource("gbm_const_section_icon") as BitmapImage;

            // One label width is shared by all four parameter inputs.
            double w = 170;
            X0_ = new DefaultValueRef() { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = w };
            RF_ = new RateValueRef() { Name_ = "RF", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = w };
            Dividend_ = new RateValueRef() { Name_ = "DIVIDEND", LabelName_ = SystemVariable.LabelName.DividendRate_, LabelWidth_ = w };
            Sigma_ = new SigmaeValueRef() { Name_ = "SIGMA", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = w };

            // The expectation view is handed this model itself, and the graph is added to the
            // model's line graph list.
            ParameterLineGraph lg = new ParameterLineGraph { Name_ = "Expectation", ILineGraphView_ = new GBMConstUnconditionalExpectation(this) };
            LineGraphViewModel_.ParameterLineGraph_.Add(lg);

            // Only these three calculation types are offered for this process.
            CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType> { Calculation.CalcType.EqForward, Calculation.CalcType.VanillaEqIndexOption, Calculation.CalcType.BarrierEqOption };

            // These three calculations are preset, each carrying its GBMConst formula text.
            CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>() {
                                                            new DriftCalculation () { LatexText_ = LatexFormula.GBMConst.Drift },
                                                            new SigmaCalculation () { LatexText_ = LatexFormula.GBMConst.Sigma },
                                                            new RandomZCalculation () { LatexText_ = LatexFormula.GBMConst.RandomZ }
                                                            };

            Description_ = "Continuous-time stochastic process in which "
                + "the logarithm of the randomly varying quantity follows "
                + "a Brownian motion (also called a Wiener process) "
                + "with constant drift and sigma.";
        }

        /// <summary>
        /// The owning section's parent is cast to ScenarioInfo, so a section under any other parent
        /// throws an invalid cast. Each reference gets the variables section before its
        /// refresh_value_variable call, so the refresh runs with the section already set.
        /// </summary>
        public override void setParent(Section section)
        {
            Parent_ = section;
            VariablesSection varSect = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection calcSect = ((ScenarioInfo)section.Parent_).calculationSection();
            CalculationViewModel_.CalculationsSection_ = calcSect;
            x0_.VariablesSection_ = varSect;
            x0_.refresh_value_variable();
            rf_.VariablesSection_ = varSect;
            rf_.refresh_value_variable();
            dividend_.VariablesSection_ = varSect;
            dividend_.refresh_value_variable();
            sigma_.VariablesSection_ = varSect;
            sigma_.refresh_value_variable();
        }

        public ValueRef X0_
        {
            get { return x0_; }
            set
            {
                // PropertyChanged is raised only when a different reference is assigned, so
                // setting the same object again notifies nothing.
                if (x0_ != value)
                {
                    x0_ = value;
                    RaisePropertyChanged("X0_");
                }
            }
        }

        public ValueRef RF_
        {
            get { return rf_; }
            set
            {
                if (rf_ != value)
                {
                    rf_ = value;
                    RaisePropertyChanged("RF_");
                }
            }
        }

        public ValueRef Dividend_
        {
            get { return dividend_; }
            set
            {
                if (dividend_ != value)
                {
                    dividend_ = value;
                    RaisePropertyChanged("Dividend_");
                }
            }
        }

        public ValueRef Sigma_
        {
            get { return sigma_; }
            set
            {
                if (sigma_ != value)
                {
                    sigma_ = value;
                    RaisePropertyChanged("Sigma_");
                }
            }
        }

        /// <summary>
        /// Each call builds a new view and has it read this model.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            var v = new GBMConstView();
            v.read_model(this);
            return v;
        }

        public override void default_value_build()
        {
        }

        /// <summary>
        /// The output order is the header, NAME, the upper-cased model type, then X0, RF, DIVIDEND,
        /// SIGMA and the calculations. For example, GBM_Const is written as MODEL_TYPE=GBM_CONST;.
        /// The text is also kept in sourceText_.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[PROCESS]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");
            sb.AppendLine(x0_.build_contents(buildError));
            sb.AppendLine(rf_.build_contents(buildError));
            sb.AppendLine(dividend_.build_contents(buildError));
            sb.AppendLine(sigma_.build_contents(buildError));
            sb.AppendLine(CalculationViewModel_.build_contents(buildError));

            sourceText_ = sb.ToString();
            return sourceText_;
        }

        /// <summary>
        /// This method reverses build_contents using KeyMap_, which must already hold the parsed
        /// entries. The model type is parsed ignoring case, so GBM_CONST maps back to GBM_Const.
        /// Each value reference then reads its own keys, and the calculations are parsed last.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Model_Type_ = (ModelType)System.Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
            X0_.editor_build(KeyMap_);
            RF_.editor_build(KeyMap_);
            Dividend_.editor_build(KeyMap_);
            Sigma_.editor_build(KeyMap_);
            calculation_parsing();
        }

        /// <summary>
        /// Loads the template row with id GBMCONSTNEW, and throws if SelectOwn returns 0. Otherwise
        /// the template text goes through read_input, and editor_build then fills the model from
        /// it.
        /// </summary>
        public override void build_new_model()
        {
            clsPROCESS_TEMPLATE_TXT_TB new_template = new clsPROCESS_TEMPLATE_TXT_TB();
            new_template.PROCESS_ID = "GBMCONSTNEW";
            if (new_template.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }
            read_input(new_template.PROCESS_TXT);
            editor_build();
        }

        public override void setParameter(ModelParameter parameter)
        {
            // The cast uses as, so a parameter of any other type becomes null and the next line
            // throws.
            var model = parameter as GBMConstModelParameter;
            X0_.Value_ = model.SelectedParameterData_.X0_;
            RF_.Value_ = model.SelectedParameterData_.Rf_;
            Dividend_.Value_ = model.SelectedParameterData_.Div_;
            Sigma_.Value_ = model.SelectedParameterData_.Sigma_;
        }

        /// <summary>
        /// Each reference is first pointed at a new variable named None. After that, the JSON
        /// template template_gbmconst is loaded, and its selected data is applied through
        /// setParameter.
        /// </summary>
        public override void load_json_template()
        {
            var model = new GBMConstModelParameter();

            X0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            RF_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            Dividend_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            Sigma_.Value_Ref_ = new ValueVariable() { Name_ = "None" };

            model.load_json_template("template_gbmconst");
            setParameter(model);
        }

        public override void setParameter(CalibrationParameterData parameter)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The initial value is read straight from the X0 reference's current value.
        /// </summary>
        public override double initial_value()
        {
            return X0_.Value_;
        }

        /// <summary>
        /// The returned parameter carries only the model type, and none of the four current values
        /// are copied into it.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            var result = new GBMConstModelParameter();
            result.ModelType_ = model_Type_;
            return result;
        }
    }
}
