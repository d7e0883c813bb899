/*
 * Holds the editable parameters of a two-factor Heston process: an initial value, risk-free and
 * dividend curves, and five scalar inputs for starting variance, correlation, long-run variance,
 * reversion speed and volatility of variance. The constructor creates every parameter object,
 * setParent then wires each one to the owning scenario's variables section, and setParameter or
 * load_json_template fills in their values. build_contents writes the process as a [PROCESS] text
 * block, and editor_build reads the same components back from KeyMap_, so both must cover the same
 * components. Property setters raise change notifications for bound views.
 */
using System;
using System.Collections.Generic;
using System.Text;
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
    public class HestonViewModel : ProcessModel
    {
        /// <summary>
        /// Backing fields for the properties below; they stay null until the constructor assigns
        /// them, and setParent, build_contents and editor_build dereference them directly.
        /// </summary>
        protected ValueRef x0_;
        protected YieldTsCurve rfCurve_;
        protected YieldTsCurve divCurve_;
        protected ValueRef v0_;
        protected ValueRef rho_;
        protected ValueRef long_Variance_;
        protected ValueRef kapa_;
        protected ValueRef volOfVol_;

        public HestonViewModel() : base()
        {
            this.BuiltInName_ = "Heston";
            this.SectionName_ = "Heston";
            this.ProcessModelName_ = "Heston Stochastic Vol Model";
            this.Model_Type_ = ModelType.Heston;
            this.MeasureEnum_ = MeasureEnum.Neutral;
            // Heston has two stochastic factors, the asset and its variance; the predefined
            // RandomZ and RandomZ2 calculations below correspond to them.
            this.Factor_ = 2;

            //view icon
            this.Image_ = Application.Current.TryFindResource("heston_section_icon") as System.Windows.Media.Imaging.BitmapImage;

            //out variable
            this.X0_ = new DefaultValueRef() { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            // These are assigned through the properties rather than the fields, so each assignment
            // raises PropertyChanged as the object is created.
            this.V0_ = new RateValueRef() { Name_ = "V0", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            this.Rho_ = new RateValueRef() { Name_ = "RHO", LabelName_ = SystemVariable.LabelName.Correlation_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            this.Long_Variance_ = new RateValueRef() { Name_ = "LONG_VARIANCE", LabelName_ = SystemVariable.LabelName.LongVariance_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            this.Kapa_ = new RateValueRef() { Name_ = "KAPA", LabelName_ = SystemVariable.LabelName.VarianceReverting_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            this.VolOfVol_ = new RateValueRef() { Name_ = "VOLOFVOL", LabelName_ = SystemVariable.LabelName.VarianceOfVariance_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            this.RfCurve_ = new YieldTsCurve() {Name_="RF", LabelName_= SystemVariable.LabelName.RiskFreeRate_, LabelWidth_= SystemVariable.LabelWidth.LabelWith1_ };
            this.DivCurve_ = new YieldTsCurve() { Name_ = "DIVIDEND", LabelName_ = SystemVariable.LabelName.DividendRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };

            // Calculations offered for this process are limited to the equity forward, vanilla
            // index option and barrier option types.
            this.CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType> { Calculation.CalcType.EqForward ,
                                                                                          Calculation.CalcType.VanillaEqIndexOption,
                                                                                          Calculation.CalcType.BarrierEqOption};
            this.CalculationViewModel_.PredefindedCalculation_ = new List<Calculation> { new DriftCalculation { LatexText_ = LatexFormula.Heston.Drift },
                                                                  new SigmaCalculation { LatexText_ = LatexFormula.Heston.Sigma },
                                                                  new RandomZCalculation { LatexText_ = LatexFormula.Heston.RandomZ },
                                                                  new RandomZ2Calculation { LatexText_ = LatexFormula.Heston.RandomZ2},
                                                                  new ValueX1Calculation { LatexText_ = LatexFormula.Heston.ValueX1},
                                                                  new ValueX2Calculation { LatexText_ = LatexFormula.Heston.ValueX2},
                                                                };

            this.Description_ = "A mathematical model describing the evolution of the volatility of an underlying asset.[1] It is a stochastic volatility model: such a model assumes that the volatility of the asset is not constant, nor even deterministic, but follows a random process";
        }

        /// <summary>
        /// Must run after construction, once the process sits in a section. The section's parent is
        /// cast to ScenarioInfo, which throws InvalidCastException for any other type, and its
        /// variables and calculations sections are shared by every component here. Each refresh
        /// call runs only after its component has been given the variables section.
        /// </summary>
        public override void setParent(Section section)
        {
            this.Parent_ = section;
            VariablesSection variables = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection calculations = ((ScenarioInfo)section.Parent_).calculationSection();

            this.CalculationViewModel_.CalculationsSection_ = calculations;

            this.x0_.VariablesSection_ = variables;
            this.x0_.refresh_value_variable();

            this.rfCurve_.VariablesSection_ = variables;
            this.rfCurve_.refresh_curve_variable();

            this.divCurve_.VariablesSection_ = variables;
            this.divCurve_.refresh_curve_variable();

            this.v0_.VariablesSection_ = variables;
            this.v0_.refresh_value_variable();

            this.rho_.VariablesSection_ = variables;
            this.rho_.refresh_value_variable();

            this.long_Variance_.VariablesSection_ = variables;
            this.long_Variance_.refresh_value_variable();

            this.kapa_.VariablesSection_ = variables;
            this.kapa_.refresh_value_variable();

            this.volOfVol_.VariablesSection_ = variables;
            this.volOfVol_.refresh_value_variable();
        }

        #region PROPERTY
        /// <summary>
        /// Each setter compares references and raises PropertyChanged with the property's own name
        /// only when a different object is assigned, so reassigning the same instance sends no
        /// notification.
        /// </summary>
        public ValueRef X0_
        {
            get
            {
                return this.x0_;
            }
            set
            {
                if (this.x0_ != value)
                {
                    this.x0_ = value;
                    this.RaisePropertyChanged("X0_");
                }
            }
        }

        public YieldTsCurve RfCurve_
        {
            get
            {
                return this.rfCurve_;
            }
            set
            {
                if (this.rfCurve_ != value)
                {
                    this.rfCurve_ = value;
                    this.RaisePropertyChanged("RfCurve_");
                }
            }
        }

        public YieldTsCurve DivCurve_
        {
            get
            {
                return this.divCurve_;
            }
            set
            {
                if (this.divCurve_ != value)
                {
                    this.divCurve_ = value;
                    this.RaisePropertyChanged("DivCurve_");
                }
            }
        }

        public ValueRef V0_
        {
            get
            {
                return this.v0_;
            }
            set
            {
                if (this.v0_ != value)
                {
                    this.v0_ = value;
                    this.RaisePropertyChanged("V0_");
                }
            }
        }

        public ValueRef Rho_
        {
            get
            {
                return this.rho_;
            }
            set
            {
                if (this.rho_ != value)
                {
                    this.rho_ = value;
                    this.RaisePropertyChanged("Rho_");
                }
            }
        }

        public ValueRef Long_Variance_
        {
            get
            {
                return this.long_Variance_;
            }
            set
            {
                if (this.long_Variance_ != value)
                {
                    this.long_Variance_ = value;
                    this.RaisePropertyChanged("Long_Variance_");
                }
            }
        }

        public ValueRef Kapa_
        {
            get
            {
                return this.kapa_;
            }
            set
            {
                if (this.kapa_ != value)
                {
                    this.kapa_ = value;
                    this.RaisePropertyChanged("Kapa_");
                }
            }
        }

        public ValueRef VolOfVol_
        {
            get
            {
                return this.volOfVol_;
            }
            set
            {
                if (this.volOfVol_ != value)
                {
                    this.volOfVol_ = value;
                    this.RaisePropertyChanged("VolOfVol_");
                }
            }
        }
        #endregion

        /// <summary>
        /// Each call creates a new HestonView and has it read this model through read_model.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            HestonView view = new HestonView();
            view.read_model(this);
            return view;
        }

        public override void default_value_build()
        {

        }

        /// <summary>
        /// Writes the header, then each parameter's own block in a fixed order, then the
        /// calculations. MODEL_TYPE is the upper-cased enum name, so ModelType.Heston becomes
        /// HESTON, which editor_build can parse back because it ignores case. The same buildError
        /// object is passed to every component, and the text is kept in sourceText_ before being
        /// returned.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine("[PROCESS]");
            strBuilder.AppendLine("NAME=" + this.Name_ + ";");
            strBuilder.AppendLine("MODEL_TYPE=" + this.model_Type_.ToString().ToUpper() + ";");

            strBuilder.AppendLine(this.x0_.build_contents(buildError));
            strBuilder.AppendLine(this.RfCurve_.build_contents(buildError));
            strBuilder.AppendLine(this.DivCurve_.build_contents(buildError));
            strBuilder.AppendLine(this.v0_.build_contents(buildError));
            strBuilder.AppendLine(this.rho_.build_contents(buildError));
            strBuilder.AppendLine(this.long_Variance_.build_contents(buildError));
            strBuilder.AppendLine(this.kapa_.build_contents(buildError));
            strBuilder.AppendLine(this.volOfVol_.build_contents(buildError));
            strBuilder.AppendLine(this.CalculationViewModel_.build_contents(buildError));

            this.sourceText_ = strBuilder.ToString();
            return this.sourceText_;
        }

        public string longTerm_value_build()
        {
            StringBuilder strBuilder = new StringBuilder();
            return strBuilder.ToString();
        }

        /// <summary>
        /// Requires KeyMap_ to be filled beforehand, as read_input does in
        /// HullWhite1FactorModel.build_new_model. Enum.Parse with ignoreCase true turns the
        /// upper-case MODEL_TYPE written by build_contents back into the enum value, and throws
        /// ArgumentException on an unknown name. calculation_parsing runs last, after all
        /// parameters are read.
        /// </summary>
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            this.Model_Type_ = (ModelType)Enum.Parse(this.model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

            this.x0_.editor_build(KeyMap_);
            this.RfCurve_.editor_build(KeyMap_);
            this.DivCurve_.editor_build(KeyMap_);
            this.v0_.editor_build(KeyMap_);
            this.rho_.editor_build(KeyMap_);
            this.long_Variance_.editor_build(KeyMap_);
            this.kapa_.editor_build(KeyMap_);
            this.volOfVol_.editor_build(KeyMap_);
            this.calculation_parsing();
        }

        #region NEW MODEL BUILD
        public override void build_new_model()
        {
        }
        #endregion

        #region GENERAL VALUE SETTING
        public void setRfCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
        }
        public void setDivCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
        }
        #endregion

        public override void setParameter(ModelParameter parameter)
        {
            // Requires a HestonModelParameter; any other type leaves the cast null, and the next
            // member access throws NullReferenceException. Scalars are copied into Value_, and the
            // two curves are set through setCurveData.
            HestonModelParameter hestonParameter = parameter as HestonModelParameter;
            this.X0_.Value_ = hestonParameter.X0_;
            this.RfCurve_.setCurveData(hestonParameter.RfCurve_.YieldTsCurveData_);
            this.DivCurve_.setCurveData(hestonParameter.DivCurve_.YieldTsCurveData_);
            this.V0_.Value_ = hestonParameter.V0_;
            this.Rho_.Value_ = hestonParameter.Rho_;
            this.Long_Variance_.Value_ = hestonParameter.LongVariance_;
            this.Kapa_.Value_ = hestonParameter.Kapa_;
            this.VolOfVol_.Value_ = hestonParameter.VolOfVol_;
        }

        /// <summary>
        /// Every reference is first reset to a new variable named None, and then the template's
        /// values are applied through setParameter. Unlike the rate models, the template name is
        /// fixed here rather than taken from JsonParaTemplateName_, and no calibration view model
        /// is updated afterwards.
        /// </summary>
        public override void load_json_template()
        {
            HestonModelParameter hestonParameter = new HestonModelParameter();

            //JSON default setting
            this.x0_.Value_Ref_ = new ValueVariable { Name_ = "None" };
            this.rfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            this.divCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            this.v0_.Value_Ref_ = new ValueVariable { Name_ = "None" };
            this.rho_.Value_Ref_ = new ValueVariable { Name_ = "None" };
            this.long_Variance_.Value_Ref_ = new ValueVariable { Name_ = "None" };
            this.kapa_.Value_Ref_ = new ValueVariable { Name_ = "None" };
            this.volOfVol_.Value_Ref_ = new ValueVariable { Name_ = "None" };

            hestonParameter.load_json_template("template_heston");
            this.setParameter(hestonParameter);
        }


        public override void setParameter(CalibrationParameterData parameter)
        {
        }


        /// <summary>
        /// Returns the scalar initial value X0, so a process with X0 set to 100 reports 100.
        /// </summary>
        public override double initial_value()
        {
            return this.X0_.Value_;
        }


        public override ModelParameter get_parameter()
        {
            // Only the model type is set on the new parameter object; its other values keep that
            // type's defaults.
            return new HestonModelParameter() { ModelType_ = this.model_Type_ };
        }
    }
}
