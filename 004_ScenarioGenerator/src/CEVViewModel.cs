/*
 * Describes the CEV process with a volatility term-structure curve: initial value, risk-free and
 * dividend yield curves, volatility curve and leverage, each held as its own input object.
 * setParent links the inputs to the scenario's variables and calculations. build_new_model and
 * load_json_template fill them from the CEVNEW database text or the template_cev JSON, and
 * setParameter copies values in. build_contents writes the [PROCESS] block that editor_build reads
 * back from KeyMap_.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using DatabaseLayer;
using InsuranceHedge;

namespace ScenarioGenerator
{
    public class CEVViewModel : ProcessModel
    {
        protected ValueRef x0_;
        private YieldTsCurve rfCurve_;
        private YieldTsCurve divCurve_;
        protected VolTsCurve volCurve_;
        protected ValueRef leverage_;

        /// <summary>
        /// x0_ and the two yield curves are assigned through their properties and raise change
        /// notifications. volCurve_ and leverage_ are assigned to the fields directly and raise
        /// none.
        /// </summary>
        public CEVViewModel()
        {
            BuiltInName_ = "CEV";
            SectionName_ = "CEV";
            ProcessModelName_ = "Constant Elasticity Variance Model";
            Model_Type_ = ModelType.CEV;
            MeasureEnum_ = MeasureEnum.Neutral;
            // Image_ is null when the cev_section_icon resource is missing or is not a
            // BitmapImage.
            Image_ = System.Windows.Application.Current.TryFindResource("cev_section_icon") as BitmapImage;
            X0_ = new ValueRef() { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            RfCurve_ = new YieldTsCurve() { Name_ = "RF", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            DivCurve_ = new YieldTsCurve() { Name_ = "DIVIDEND", LabelName_ = SystemVariable.LabelName.DividendRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            volCurve_ = new VolTsCurve() { Name_ = "SIGMA", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            leverage_ = new ValueRef() { Name_ = "LEVERAGE", LabelName_ = SystemVariable.LabelName.Leverage_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
        }

        /// <summary>
        /// Casts the section's parent to ScenarioInfo, which throws InvalidCastException for any
        /// other parent type. Every input gets the variables section right before its refresh call,
        /// and the calculations section goes to CalculationViewModel_.
        /// </summary>
        public override void setParent(Section section)
        {
            Parent_ = section;
            VariablesSection parentVariable = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection calculationSection = ((ScenarioInfo)section.Parent_).calculationSection();
            CalculationViewModel_.CalculationsSection_ = calculationSection;
            //X0_
            X0_.VariablesSection_ = parentVariable;
            X0_.refresh_value_variable();
            RfCurve_.VariablesSection_ = parentVariable;
            RfCurve_.refresh_curve_variable();
            DivCurve_.VariablesSection_ = parentVariable;
            DivCurve_.refresh_curve_variable();
            VolCurve_.VariablesSection_ = parentVariable;
            VolCurve_.refresh_curve_variable();
            Leverage_.VariablesSection_ = parentVariable;
            Leverage_.refresh_value_variable();
        }
        //--------------------------------------------------------
        // Property
        //--------------------------------------------------------
        public ValueRef X0_
        {
            get { return x0_; }
            // Setters compare references and raise a notification only when a different object is
            // assigned.
            set
            {
                if (x0_ != value)
                {
                    x0_ = value;
                    RaisePropertyChanged("X0_");
                }
            }
        }
        public YieldTsCurve RfCurve_
        {
            get { return rfCurve_; }
            set
            {
                if (rfCurve_ != value)
                {
                    rfCurve_ = value;
                    RaisePropertyChanged("RfCurve_");
                }
            }
        }
        public YieldTsCurve DivCurve_
        {
            get { return divCurve_; }
            set
            {
                if (divCurve_ != value)
                {
                    divCurve_ = value;
                    RaisePropertyChanged("DivCurve_");
                }
            }
        }
        public VolTsCurve VolCurve_
        {
            get { return volCurve_; }
            set
            {
                if (volCurve_ != value)
                {
                    volCurve_ = value;
                    RaisePropertyChanged("VolCurve_");
                }
            }
        }
        public ValueRef Leverage_
        {
            get { return leverage_; }
            set
            {
                if (leverage_ != value)
                {
                    leverage_ = value;
                    RaisePropertyChanged("Leverage_");
                }
            }
        }

        /// <summary>
        /// Each call creates a new CEVView bound to this instance.
        /// </summary>
        public override Control view()
        {
            CEVView retVal = new CEVView();
            retVal.read_model(this);
            return retVal;
        }
        public override void default_value_build()
        {
            
        }
        /// <summary>
        /// Writes [PROCESS], then NAME= with Name_, then MODEL_TYPE= with the upper-cased enum name
        /// (for ModelType.CEV this gives MODEL_TYPE=CEV;). It then writes the X0, RF, DIVIDEND,
        /// SIGMA and LEVERAGE blocks and the calculations block, one per line. The text is also
        /// kept in sourceText_.
        /// </summary>
        public override String build_contents(BuildError buildError)
        {
            default_value_build();
            StringBuilder strBuild = new StringBuilder();
            strBuild.AppendLine(@"[PROCESS]");
            strBuild.AppendLine(@"NAME=" + Name_ + ";");
            strBuild.AppendLine(@"MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");
            strBuild.AppendLine(X0_.build_contents(buildError));
            strBuild.AppendLine(RfCurve_.build_contents(buildError));
            strBuild.AppendLine(DivCurve_.build_contents(buildError));
            strBuild.AppendLine(VolCurve_.build_contents(buildError));
            strBuild.AppendLine(Leverage_.build_contents(buildError));
            strBuild.AppendLine(CalculationViewModel_.build_contents(buildError));
            sourceText_ = strBuild.ToString();
            return sourceText_;
        }
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string longTerm_value_build()
        {
            StringBuilder strbuild = new StringBuilder();

            return strbuild.ToString();
        }

        /// <summary>
        /// Reads NAME and MODEL_TYPE from KeyMap_, parsing the type name case-insensitively so the
        /// CEV written by build_contents maps back to ModelType.CEV. Each input then reads its own
        /// entries before calculation_parsing. A type name matching no ModelType member throws
        /// ArgumentException.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
            X0_.editor_build(KeyMap_);
            RfCurve_.editor_build(KeyMap_);
            DivCurve_.editor_build(KeyMap_);
            volCurve_.editor_build(KeyMap_);
            Leverage_.editor_build(KeyMap_);
            calculation_parsing();
        }
        /// <summary>
        /// Loads the CEVNEW template row, and a SelectOwn result of zero throws. read_input must
        /// fill KeyMap_ before editor_build reads it.
        /// </summary>
        public override void build_new_model()
        {
            DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB tb = new DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB();
            tb.PROCESS_ID = "CEVNEW";
            if (tb.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }
            read_input(tb.PROCESS_TXT);
            editor_build();
        }
        public void setDriftCurve(List<string> tenor,
                    InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
        }
        /// <summary>
        /// Unlike the local-volatility variant, there is no fallback: a null argument, or one of
        /// another type, leaves cevParam null and the first member access throws
        /// NullReferenceException.
        /// </summary>
        public override void setParameter(ModelParameter parameter)
        {
            CEVModelParameter cevParam = parameter as CEVModelParameter;
            // Values and curve data go into the existing input objects; the volatility uses
            // VolTsCurveData_.
            X0_.Value_ = cevParam.X0_;
            RfCurve_.setCurveData(cevParam.RfCurve_.YieldTsCurveData_);
            DivCurve_.setCurveData(cevParam.DivCurve_.YieldTsCurveData_);
            VolCurve_.setCurveData(cevParam.VolCurve_.VolTsCurveData_);
            Leverage_.Value_ = cevParam.Leverage_;
        }
        /// <summary>
        /// Each input's variable reference is first pointed at a new variable named None. The
        /// template_cev JSON is then loaded and its values applied through setParameter.
        /// </summary>
        public override void load_json_template()
        {
            CEVModelParameter cevParam = new CEVModelParameter();
            x0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            rfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            divCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            volCurve_.VolTsCurve_Ref_ = new VolCurveVariable() { Name_ = "None" };
            leverage_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            cevParam.load_json_template("template_cev");
            setParameter(cevParam);
        }
        public override void setParameter(CalibrationParameterData parameter)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Reports X0_'s current value as the initial value.
        /// </summary>
        public override double initial_value()
        {
            return X0_.Value_;
        }
        /// <summary>
        /// Returns a new CEVModelParameter with only the model type set from model_Type_; no input
        /// values are copied.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            return new CEVModelParameter()
            {
                ModelType_ = model_Type_
            };
        }
    }
}
