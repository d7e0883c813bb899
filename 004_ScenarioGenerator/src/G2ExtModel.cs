/*
 * Models the two-factor G2 extended short-rate process: a fitting yield curve plus alpha, sigma
 * and correlation references for the two factors. build_contents writes these as a [PROCESS] text
 * section, editor_build reads them back from KeyMap_, and build_new_model feeds a database
 * template through read_input and editor_build. setParent binds every reference to the owning
 * scenario's variables section. The two setParameter overloads and load_json_template fill the
 * values from a parameter set or a calibration result. The calibration view model created in the
 * constructor takes the fitting curve's data for discounting.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DatabaseLayer;
using System;
using System.Windows;

namespace ScenarioGenerator
{
    /// <summary>
    /// Process G2ext processes
    /// </summary>
    public class G2ExtModel : ProcessModel
    {
        //Fitting curve
        private YieldTsCurve fittingCurve_;
        //Parameter alpha1
        private ValueRef alpha1_;
        //Parameter alpha2
        private ValueRef alpha2_;
        //Parameter sigma1
        protected ValueRef sigma1_;
        //Parameter sigma2
        protected ValueRef sigma2_;
        //Parameter corr
        private ValueRef corr_;

        /// <summary>
        /// Constructor G2ExtModel class
        /// </summary>
        public G2ExtModel() : base()
        {
            BuiltInName_ = "G2Ext";
            SectionName_ = "G2Ext_Process";
            ProcessModelName_ = "G2 Ext 2 Factor";
            JsonParaTemplateName_ = "template_g2ext";
            Model_Type_ = ModelType.G2Ext;
            MeasureEnum_ = MeasureEnum.Neutral;
            // Declares two factors, matching the X1/X2 value and Z1/Z2 random calculations listed
            // below.
            Factor_ = 2;

            Image_ = Application.Current.TryFindResource(@"g2_section_icon") as BitmapImage;

            // Variables
            fittingCurve_ = new YieldTsCurve()
            {
                Name_ = @"FITTING".ToUpper()
            };
            alpha1_ = new ValueRef()
            {
                Name_ = @"PARA_ALPHA1".ToUpper()
            };
            alpha2_ = new ValueRef()
            {
                Name_ = @"PARA_ALPHA2".ToUpper()
            };
            sigma1_ = new ValueRef()
            {
                Name_ = @"PARA_SIGMA1".ToUpper()
            };
            sigma2_ = new ValueRef()
            {
                Name_ = @"PARA_SIGMA2".ToUpper()
            };
            corr_ = new ValueRef()
            {
                Name_ = @"CORR".ToUpper()
            };

            // Created only after fittingCurve_ exists, because the next two lines read its
            // YieldTsCurveData_; this link is made once, so replacing FittingCurve_ later through
            // its setter does not reach these discount curves.
            MarketConsistentCalibrationViewModel_ = new G2ExtModelParameterMarketConsistentCalibrationViewModel() { Model_ = this };
            // As HW1F, the calibration instruments are discounted on the fitting curve.
            ((G2ExtModelParameterMarketConsistentCalibrationViewModel)MarketConsistentCalibrationViewModel_).CapMarketDataCalibrationViewModel_.DiscountCurve_.YieldTsCurveData_ = fittingCurve_.YieldTsCurveData_;
            ((G2ExtModelParameterMarketConsistentCalibrationViewModel)MarketConsistentCalibrationViewModel_).SwaptionMarketDataCalibrationViewModel_.DiscountCurve_.YieldTsCurveData_ = fittingCurve_.YieldTsCurveData_;

            // Unlike the Vasicek models, spot, forward and discount-factor calculations can be
            // selected here as well as the two bond types.
            CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>()
            {
                Calculation.CalcType.SpotRate,
                Calculation.CalcType.ForwardRate,
                Calculation.CalcType.DiscountFactor,
                Calculation.CalcType.FixedBond,
                Calculation.CalcType.FloatingBond,
            };

            // Eight fixed calculations, including separate factor values and random draws for each
            // of the two factors and a debug output of the fitting curve.
            CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>()
            {
                new ValueCalculation(),
                new ValueX1Calculation(),
                new ValueX2Calculation(),
                new DriftCalculation(),
                new SigmaCalculation(),
                new RandomZ1Calculation(),
                new RandomZ2Calculation(),
                new DebugCalculation("FittingCurve"),
            };
        }

        /// <summary>
        /// Get or set <param name="FittingCurve_"/>
        /// </summary>
        public YieldTsCurve FittingCurve_
        {
            get
            {
                return fittingCurve_;
            }
            set
            {
                // The change event fires only when != reports a different value, so assigning the
                // same instance again raises nothing; the other parameter properties below follow
                // the same pattern.
                if (fittingCurve_ != value)
                {
                    this.fittingCurve_ = value;
                    RaisePropertyChanged("FittingCurve_");
                }
            }
        }

        /// <summary>
        /// Get or set <param name="Alpha1_"/>
        /// </summary>
        public ValueRef Alpha1_
        {
            get
            {
                return alpha1_;
            }
            set
            {
                if (alpha1_ != value)
                {
                    this.alpha1_ = value;
                    RaisePropertyChanged("Alpha1_");
                }
            }
        }

        /// <summary>
        /// Get or set <param name="Alpha2_"/>
        /// </summary>
        public ValueRef Alpha2_
        {
            get
            {
                return alpha2_;
            }
            set
            {
                if (alpha2_ != value)
                {
                    this.alpha2_ = value;
                    RaisePropertyChanged("Alpha2_");
                }
            }
        }

        /// <summary>
        /// Get or set <param name="Sigma1_"/>
        /// </summary>
        public ValueRef Sigma1_
        {
            get
            {
                return sigma1_;
            }
            set
            {
                if (sigma1_ != value)
                {
                    this.sigma1_ = value;
                    RaisePropertyChanged("Sigma1_");
                }
            }
        }

        /// <summary>
        /// Get or set <param name="Sigma2_"/>
        /// </summary>
        public ValueRef Sigma2_
        {
            get
            {
                return sigma2_;
            }
            set
            {
                if (sigma2_ != value)
                {
                    this.sigma2_ = value;
                    RaisePropertyChanged("Sigma2_");
                }
            }
        }

        /// <summary>
        /// Get or set <param name="Corr_"/>
        /// </summary>
        public ValueRef Corr_
        {
            get
            {
                return corr_;
            }
            set
            {
                if (corr_ != value)
                {
                    this.corr_ = value;
                    RaisePropertyChanged("Corr_");
                }
            }
        }

        /// <summary>
        /// Build section contents of the model
        /// </summary>
        /// <param name="buildError"></param>
        /// <returns></returns>
        public override string build_contents(BuildError buildError)
        {
            // Writes the section in a fixed order: header, NAME, MODEL_TYPE, fitting curve, the
            // five parameters, then the calculations, each followed by a line break from
            // AppendLine.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(@"[PROCESS]");
            stringBuilder.AppendLine(@"NAME=" + Name_ + ";");
            // The enum name is upper-cased, e.g. ModelType.G2Ext becomes MODEL_TYPE=G2EXT;
            // editor_build parses it back case-insensitively.
            stringBuilder.AppendLine(@"MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");
            stringBuilder.AppendLine(fittingCurve_.build_contents(buildError));
            stringBuilder.AppendLine(alpha1_.build_contents(buildError));
            stringBuilder.AppendLine(alpha2_.build_contents(buildError));
            stringBuilder.AppendLine(sigma1_.build_contents(buildError));
            stringBuilder.AppendLine(sigma2_.build_contents(buildError));
            stringBuilder.AppendLine(corr_.build_contents(buildError));
            stringBuilder.AppendLine(CalculationViewModel_.build_contents(buildError));
            // The text is kept in sourceText_ as well as returned.
            sourceText_ = stringBuilder.ToString();

            return sourceText_;
        }

        /// <summary>
        /// Build editor of the model
        /// </summary>
        public override void editor_build()
        {
            // KeyMap_ must already be filled, e.g. by read_input in build_new_model, and must hold
            // NAME and MODEL_TYPE entries.
            Name_ = KeyMap_[@"NAME"].Value_;
            // Enum.Parse with ignoreCase true turns G2EXT back into ModelType.G2Ext; text that
            // names no ModelType member makes it throw.
            Model_Type_ = (ProcessModel.ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_[@"MODEL_TYPE"].Value_, true);

            fittingCurve_.editor_build(KeyMap_);
            alpha1_.editor_build(KeyMap_);
            alpha2_.editor_build(KeyMap_);
            sigma1_.editor_build(KeyMap_);
            sigma2_.editor_build(KeyMap_);
            corr_.editor_build(KeyMap_);

            // Runs last, once the name, type and all parameters have been restored.
            calculation_parsing();
        }

        /// <summary>
        /// Build as new model
        /// </summary>
        public override void build_new_model()
        {
            clsPROCESS_TEMPLATE_TXT_TB process = new clsPROCESS_TEMPLATE_TXT_TB();
            // Looks up the stored template row whose PROCESS_ID is G2.
            process.PROCESS_ID = @"G2";

            // SelectOwn returning 0 is treated as no matching row, and the method stops with an
            // exception before any input is read.
            if (process.SelectOwn() == 0)
            {
                throw new Exception(@"process is no exist");
            }

            // The template text is read before editor_build, which takes its values from KeyMap_.
            read_input(process.PROCESS_TXT);
            editor_build();
        }

        public override void setParent(Section section)
        {
            Parent_ = section;

            // section.Parent_ must be a ScenarioInfo; otherwise the as-cast gives null and this
            // line throws.
            VariablesSection varSec = (section.Parent_ as ScenarioInfo).variablesSection();
            CalculationsSection calcSec = (section.Parent_ as ScenarioInfo).calculationSection();
            CalculationViewModel_.CalculationsSection_ = calcSec;

            // Each reference gets the variables section before its refresh call, so the refresh
            // works against this scenario's variables; the same order holds for every parameter
            // below.
            fittingCurve_.VariablesSection_ = varSec;
            fittingCurve_.refresh_curve_variable();
            alpha1_.VariablesSection_ = varSec;
            alpha1_.refresh_value_variable();
            alpha2_.VariablesSection_ = varSec;
            alpha2_.refresh_value_variable();
            sigma1_.VariablesSection_ = varSec;
            sigma1_.refresh_value_variable();
            sigma2_.VariablesSection_ = varSec;
            sigma2_.refresh_value_variable();
            corr_.VariablesSection_ = varSec;
            corr_.refresh_value_variable();
        }

        /// <summary>
        /// Return editor control of the model
        /// </summary>
        /// <returns></returns>
        public override Control view()
        {
            // A new view is created and loaded from this model on each call.
            G2ExtView control = new G2ExtView();
            control.read_model(this);
            return control;
        }

        public override void setParameter(ModelParameter parameter)
        {
            // Precondition: a G2ExtModelParameter; any other type makes remote null, and the next
            // line throws.
            G2ExtModelParameter remote = parameter as G2ExtModelParameter;

            // The data goes to setCurveData on the existing curve instead of replacing the curve,
            // so the FittingCurve_ setter and its change event are not involved.
            FittingCurve_.setCurveData(remote.FittingCurve_.YieldTsCurveData_);
            Alpha1_.Value_ = remote.Alpha1_;
            Alpha2_.Value_ = remote.Alpha2_;
            Sigma1_.Value_ = remote.Sigma1_;
            Sigma2_.Value_ = remote.Sigma2_;
            Corr_.Value_ = remote.Corr_;
        }

        public override void load_json_template()
        {
            G2ExtModelParameter defaultSet = new G2ExtModelParameter();

            // All six references, the curve included, are pointed at new variables named None
            // before the template values are set, so no earlier variable link stays attached.
            FittingCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = @"None" };
            Alpha1_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Alpha2_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Sigma1_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Sigma2_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };
            Corr_.Value_Ref_ = new ValueVariable() { Name_ = @"None" };

            defaultSet.load_json_template(@"template_g2ext");
            setParameter(defaultSet);

            // Called last so the calibration view model receives this model after the template
            // values are in place.
            MarketConsistentCalibrationViewModel_.copyParameter(this);
        }

        public override void setParameter(CalibrationParameterData parameter)
        {
            // Only the five scalar parameters come from a calibration result, each from its
            // ResultValue_; the fitting curve is left as it was.
            G2ExtCalibrationParameterData remote = parameter as G2ExtCalibrationParameterData;

            Alpha1_.Value_ = remote.Alpha1_.ResultValue_;
            Alpha2_.Value_ = remote.Alpha2_.ResultValue_;
            Sigma1_.Value_ = remote.Sigma1_.ResultValue_;
            Sigma2_.Value_ = remote.Sigma2_.ResultValue_;
            Corr_.Value_ = remote.Corr_.ResultValue_;
        }

        public override double initial_value()
        {
            // An empty fitting curve gives 0.0 instead of an index error.
            if (FittingCurve_.YieldTsCurveData_.Count == 0)
                return 0.0;

            // Otherwise returns the rate of the curve's first stored point: points with rates
            // 0.015 and 0.02, in that order, give 0.015.
            return FittingCurve_.YieldTsCurveData_[0].Rate_;
        }

        public override ModelParameter get_parameter()
        {
            // Only ModelType_ is set here; none of this model's current curve or parameter values
            // are passed in.
            return new G2ExtModelParameter()
            {
                ModelType_ = model_Type_
            };
        }
    }
}
