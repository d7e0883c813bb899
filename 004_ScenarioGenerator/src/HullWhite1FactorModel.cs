/*
 * Sets up a one-factor short-rate process driven by a fitting yield curve plus alpha and sigma
 * parameter curves, and serves as the base that BK1FModel reuses. The constructor builds the three
 * curves, a market-consistent calibration view model whose cap and swaption discount curves are
 * given the fitting curve's data, the calculation lists and an expectation graph. setParent links
 * the curves to the scenario's variables section. build_contents writes a [PROCESS] text block
 * that editor_build reads back from KeyMap_. setParameter fills the curves from either a template
 * parameter or calibration results, and initial_value reports the first fitting rate.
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
    public class HullWhite1FactorModel : ProcessModel
    {
        /// <summary>
        /// Protected so that BK1FModel can reach them; they are created once in the constructor and
        /// replaced only through the properties.
        /// </summary>
        protected YieldTsCurve fittingCurve_;
        protected ParaTsCurve parameterAlphaCurve_;
        protected ParaTsCurve parameterSigmaCurve_;

        public HullWhite1FactorModel()
        {
            this.BuiltInName_ = "HW1F";
            this.SectionName_ = "HW1F_Process";
            this.ProcessModelName_ = "Hull White 1 Factor";
            this.JsonParaTemplateName_ = "template_hw1f";
            this.Model_Type_ = ModelType.HullWhite1F;
            this.MeasureEnum_ = MeasureEnum.Neutral;

            //view icon
            this.Image_ = Image_ = Application.Current.TryFindResource("hw_section_icon") as System.Windows.Media.Imaging.BitmapImage;

            //out variable
            this.fittingCurve_ = new YieldTsCurve { Name_ = "FITTING", LabelName_ = SystemVariable.LabelName.FittingCurve_ };
            this.fittingCurve_.CurveDataChanged += parameter_data_changed;

            this.parameterAlphaCurve_ = new ParaTsCurve { Name_ = "ALPHA", LabelName_ = SystemVariable.LabelName.MeanReverting_ };
            this.parameterAlphaCurve_.CurveDataChanged += parameter_data_changed;

            this.parameterSigmaCurve_ = new ParaTsCurve { Name_ = "SIGMA", LabelName_ = SystemVariable.LabelName.Volatility_ };
            this.parameterSigmaCurve_.CurveDataChanged += parameter_data_changed;

            // Model_ points back at this process. The cap and swaption calibrations receive the
            // fitting curve's data as their discount curve data at construction time, before any
            // template is loaded. The finished view model is stored in the base property, where
            // BK1FModel later sets its results folder.
            HullWhite1FParameterMarketConsistentCalibrationViewModel marketConsistentCalibraionViewModel = new HullWhite1FParameterMarketConsistentCalibrationViewModel() { Model_ = this };
            marketConsistentCalibraionViewModel.CapMarketDataCalibrationViewModel_.DiscountCurve_.YieldTsCurveData_ = this.fittingCurve_.YieldTsCurveData_;
            marketConsistentCalibraionViewModel.SwaptionMarketDataCalibrationViewModel_.DiscountCurve_.YieldTsCurveData_ = this.FittingCurve_.YieldTsCurveData_;
            base.MarketConsistentCalibrationViewModel_ = marketConsistentCalibraionViewModel;


            // Spot rate, forward rate and discount factor are offered here; BK1FModel replaces
            // this list with the two bond types only.
            this.CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType> { Calculation.CalcType.SpotRate,
                                                                                          Calculation.CalcType.ForwardRate,
                                                                                          Calculation.CalcType.DiscountFactor,
                                                                                          Calculation.CalcType.FixedBond,
                                                                                          Calculation.CalcType.FloatingBond
            };
            this.CalculationViewModel_.PredefindedCalculation_ = new List<Calculation> { new DriftCalculation { LatexText_ = LatexFormula.HullWhite1F.Drift },
                                                                  new SigmaCalculation { LatexText_ = LatexFormula.HullWhite1F.Sigma },
                                                                  new RandomZCalculation { LatexText_ = LatexFormula.HullWhite1F.RandomZ },
                                                                  new ForwardRateCalculation {LatexText_ = LatexFormula.ExpVasicek1F.ForwardRate},
                                                                };

            // Adds a graph named Expectation whose view object is constructed with this model.
            ParameterLineGraph unconditioanlExpectation = new ParameterLineGraph() { Name_ = "Expectation", ILineGraphView_ = new HullWhite1FactorModelUnconditionalExpectation(this), };
            this.LineGraphViewModel_.ParameterLineGraph_.Add(unconditioanlExpectation);

            this.Description_ = "the Hull–White model is a model of future interest rates. In its most generic formulation, it belongs to the class of no-arbitrage models that are able to fit today's term structure of interest rates. It is relatively straightforward to translate the mathematical description of the evolution of future interest rates onto a tree or lattice and so interest rate derivatives such as bermudan swaptions can be valued in the model.The first Hull–White model was described by John C. Hull and Alan White in 1990. The model is still popular in the market today";
        }

        public void parameter_data_changed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// section.Parent_ must be a ScenarioInfo, or the cast throws InvalidCastException. Each
        /// curve is handed the variables section and is refreshed only afterwards.
        /// </summary>
        public override void setParent(Section section)
        {
            this.Parent_ = section;
            VariablesSection variables = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection calculations = ((ScenarioInfo)section.Parent_).calculationSection();
            this.CalculationViewModel_.CalculationsSection_ = calculations;

            this.fittingCurve_.VariablesSection_ = variables;
            this.fittingCurve_.refresh_curve_variable();

            this.parameterAlphaCurve_.VariablesSection_ = variables;
            this.parameterAlphaCurve_.refresh_curve_variable();

            this.parameterSigmaCurve_.VariablesSection_ = variables;
            this.parameterSigmaCurve_.refresh_curve_variable();
        }

        #region PROPERTY
        /// <summary>
        /// Setters raise PropertyChanged only when a different object is assigned. Replacing a
        /// curve here does not carry over the CurveDataChanged subscription, which the constructor
        /// made on the original object.
        /// </summary>
        public YieldTsCurve FittingCurve_
        {
            get
            {
                return this.fittingCurve_;
            }
            set
            {
                if (this.fittingCurve_ != value)
                {
                    this.fittingCurve_ = value;
                    this.RaisePropertyChanged("FittingCurve_");
                }
            }
        }

        public ParaTsCurve ParameterAlphaCurve_
        {
            get
            {
                return this.parameterAlphaCurve_;
            }
            set
            {
                if (this.parameterAlphaCurve_ != value)
                {
                    this.parameterAlphaCurve_ = value;
                    this.RaisePropertyChanged("ParameterAlphaCurve_");
                }
            }
        }


        public ParaTsCurve ParameterSigmaCurve_
        {
            get
            {
                return this.parameterSigmaCurve_;
            }
            set
            {
                if (this.parameterSigmaCurve_ != value)
                {
                    this.parameterSigmaCurve_ = value;
                    this.RaisePropertyChanged("ParameterSigmaCurve_");
                }
            }
        }
        #endregion

        public string build_info_str()
        {
            StringBuilder strBuilder = new StringBuilder();
            return strBuilder.ToString();
        }


        /// <summary>
        /// Both this model and BK1FModel, which inherits this method, are shown in a BK1FModelView
        /// that read_model fills from this instance.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            BK1FModelView view = new BK1FModelView();
            view.read_model(this);
            return view;
        }

        /// <summary>
        /// Writes the header with MODEL_TYPE as the upper-cased enum name, so HullWhite1F becomes
        /// HULLWHITE1F, followed by the fitting, alpha and sigma curves, the calculations and the
        /// calibration block. The result is cached in sourceText_ before being returned.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine("[PROCESS]");
            strBuilder.AppendLine("NAME=" + this.Name_ + ";");
            strBuilder.AppendLine("MODEL_TYPE=" + this.model_Type_.ToString().ToUpper() + ";");
            
            strBuilder.AppendLine(this.fittingCurve_.build_contents(buildError));
            strBuilder.AppendLine(this.parameterAlphaCurve_.build_contents(buildError));
            strBuilder.AppendLine(this.parameterSigmaCurve_.build_contents(buildError));
            strBuilder.AppendLine(this.CalculationViewModel_.build_contents(buildError));
            strBuilder.AppendLine(this.MarketConsistentCalibrationViewModel_.build_contents(buildError));

            this.sourceText_ = strBuilder.ToString();
            return this.sourceText_;
        }




        /// <summary>
        /// Reads the header, the three curves and, when the text has one, the calibration block
        /// that build_contents writes.
        /// </summary>
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            this.Model_Type_ = (ModelType)Enum.Parse(this.model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

            this.fittingCurve_.editor_build(KeyMap_);
            this.parameterAlphaCurve_.editor_build(KeyMap_);
            this.parameterSigmaCurve_.editor_build(KeyMap_);
            // The calibration block is optional: text without a CALIBRATION_TOOL key still loads
            // and leaves the calibration view model as it was.
            if (KeyMap_.ContainsKey("CALIBRATION_TOOL"))
                this.MarketConsistentCalibrationViewModel_.editor_build(KeyMap_);
            
            this.calculation_parsing();
        }

        #region NEW MODEL BUILD
        /// <summary>
        /// Loads the stored template text whose PROCESS_ID is HW1FNEW and parses it. If SelectOwn
        /// returns 0, an exception is thrown before the model is changed. read_input runs before
        /// editor_build, which reads KeyMap_.
        /// </summary>
        public override void build_new_model()
        {
            DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB gbm = new DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB();
            gbm.PROCESS_ID = "HW1FNEW";

            if (gbm.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }

            read_input(gbm.PROCESS_TXT);
            editor_build();
        }

        #endregion
        #region GENERAL VALUE SETTING

        #endregion

         public override void setParameter(ModelParameter parameter)
        {
            // Requires an HW1FModelParameter; any other type makes the cast null, and the next
            // line throws NullReferenceException. The fitting, alpha and sigma data are then set
            // from the parameter's three curves.
            HW1FModelParameter hestonParameter = parameter as HW1FModelParameter;
            this.FittingCurve_.setCurveData(hestonParameter.FittingCurve_.YieldTsCurveData_);
            this.ParameterAlphaCurve_.setParaData(hestonParameter.AlphaCurve_.ParaTsCurveData_);
            this.ParameterSigmaCurve_.setParaData(hestonParameter.SigmaCurve_.ParaTsCurveData_);
        }


        /// <summary>
        /// Replaces the alpha and sigma curves with calibrated values and leaves the fitting curve
        /// as it is. Each calibration point keeps its tenor, and its ResultValue_ becomes the rate:
        /// a calibrated alpha with points 1Y at 0.03 and 5Y at 0.05 leaves the alpha curve with
        /// exactly those two points. Clearing first means no earlier points survive, and an empty
        /// calibration curve leaves an empty parameter curve.
        /// </summary>
        public override void setParameter(CalibrationParameterData parameter)
        {
            HullWhite1FCalibrationParameterData caliData = parameter as HullWhite1FCalibrationParameterData;
            
            //Alpha Curve
            this.parameterAlphaCurve_.ParaTsCurveData_.Clear();
            for (int i = 0; i < caliData.ParaAlphaCurve_.CalibrationParaTsCurveData_.Count; i++)
            {
                ParaTsCurveData item = new ParaTsCurveData();
                item.Tenor_ = caliData.ParaAlphaCurve_.CalibrationParaTsCurveData_[i].Tenor_;
                item.Rate_ = caliData.ParaAlphaCurve_.CalibrationParaTsCurveData_[i].ResultValue_;
                this.parameterAlphaCurve_.ParaTsCurveData_.Add(item);
            }
                                 

            //Sigma Curve
            this.parameterSigmaCurve_.ParaTsCurveData_.Clear();
            for (int i = 0; i < caliData.ParaSigmaCurve_.CalibrationParaTsCurveData_.Count; i++)
            {
                ParaTsCurveData item = new ParaTsCurveData();
                item.Tenor_ = caliData.ParaSigmaCurve_.CalibrationParaTsCurveData_[i].Tenor_;
                item.Rate_ = caliData.ParaSigmaCurve_.CalibrationParaTsCurveData_[i].ResultValue_;
                this.parameterSigmaCurve_.ParaTsCurveData_.Add(item);
            }
            
        }
               
        /// <summary>
        /// Resets each curve reference to a new variable named None, loads the template named by
        /// JsonParaTemplateName_ and applies it. copyParameter runs last, so the calibration view
        /// model is handed this model after its values are set.
        /// </summary>
        public override void load_json_template()
        {
            HW1FModelParameter hw1fParameter = new HW1FModelParameter();

            //JSON default setting
            this.fittingCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            this.parameterAlphaCurve_.ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "None" };
            this.parameterSigmaCurve_.ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "None" };

            hw1fParameter.load_json_template(this.JsonParaTemplateName_);
            this.setParameter(hw1fParameter);
            this.MarketConsistentCalibrationViewModel_.copyParameter(this);
        }



        /// <summary>
        /// Returns the rate of the first fitting-curve point, or 0.0 when the curve is empty; with
        /// points 1Y at 0.02 and 2Y at 0.025 it returns 0.02.
        /// </summary>
        public override double initial_value()
        {
            if (this.fittingCurve_.YieldTsCurveData_.Count == 0)
            {
                return 0.0;
            }
            return this.fittingCurve_.YieldTsCurveData_[0].Rate_;
        }

        public override ModelParameter get_parameter()
        {
            return new HW1FModelParameter() { ModelType_ = this.model_Type_ };
        }
    }
}
