/*
 * Describes the local-volatility CEV process: an initial value, risk-free and dividend yield
 * curves, a volatility surface and a leverage value, each held as its own input object. setParent
 * wires the view model to its scenario. It is filled from a database template (build_new_model), a
 * JSON template (load_json_template) or a ModelParameter (setParameter), and build_contents writes
 * it out as a [PROCESS] text block. editor_build is the reverse path, reading NAME, MODEL_TYPE and
 * the inputs from KeyMap_ after read_input has parsed a text.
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
    public class CEVLocalVolViewModel : ProcessModel
    {
        protected ValueRef x0_;

        private YieldTsCurve rfCurve_;
        private YieldTsCurve divCurve_;

        /// <summary>
        /// Both volSurface_ and leverage_ start with a field initializer, but the constructor
        /// replaces them through their properties.
        /// </summary>
        protected VolTsSurface volSurface_ = new VolTsSurface();

        protected ValueRef leverage_ = new ValueRef();

        /// <summary>
        /// Sets the fixed identity of the process (names, ModelType.CEV_LocalVol, neutral measure)
        /// and creates all five inputs through their properties, so each assignment raises a change
        /// notification.
        /// </summary>
        public CEVLocalVolViewModel()
        {
            BuiltInName_ = "CEVLocalVol";
            SectionName_ = "CEVLocalVol";
            ProcessModelName_ = "Constant Elasticity Variance Model(LocalVol)";
            Model_Type_ = ModelType.CEV_LocalVol;
            MeasureEnum_ = MeasureEnum.Neutral;
            // TryFindResource gives null when the key is missing, and the as cast gives null for
            // anything that is not a BitmapImage, so Image_ may end up null.
            Image_ = System.Windows.Application.Current.TryFindResource("cev_local_section_icon") as BitmapImage;

            X0_ = new ValueRef() { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            RfCurve_ = new YieldTsCurve() { Name_ = "RF", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            DivCurve_ = new YieldTsCurve() { Name_ = "DIVIDEND", LabelName_ = SystemVariable.LabelName.DividendRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
            VolSurface_ = new VolTsSurface() { Name_ = "SIGMA" };
            Leverage_ = new ValueRef() { Name_ = "LEVERAGE", LabelName_ = SystemVariable.LabelName.Leverage_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
        }

        /// <summary>
        /// Casts the section's parent to ScenarioInfo, so a section with any other parent throws
        /// InvalidCastException. Each input's VariablesSection_ is assigned immediately before its
        /// refresh call.
        /// </summary>
        public override void setParent(Section section)
        {
            Parent_ = section;
            VariablesSection parentVariable = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection calculationSection = ((ScenarioInfo)section.Parent_).calculationSection();
            // The calculations section goes to CalculationViewModel_, which build_contents later
            // appends as the last block.
            CalculationViewModel_.CalculationsSection_ = calculationSection;
            //X0_
            X0_.VariablesSection_ = parentVariable;
            X0_.refresh_value_variable();
            RfCurve_.VariablesSection_ = parentVariable;
            RfCurve_.refresh_curve_variable();
            DivCurve_.VariablesSection_ = parentVariable;
            DivCurve_.refresh_curve_variable();
            VolSurface_.VariablesSection_ = parentVariable;
            VolSurface_.refresh_curve_variable();
            Leverage_.VariablesSection_ = parentVariable;
            Leverage_.refresh_value_variable();
        }
        //--------------------------------------------------------
        // Property
        //--------------------------------------------------------
        public ValueRef X0_
        {
            get { return x0_; }
            // Setters compare references, so assigning the object already held raises no
            // notification.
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
        public VolTsSurface VolSurface_
        {
            get { return volSurface_; }
            set
            {
                if (volSurface_ != value)
                {
                    volSurface_ = value;
                    RaisePropertyChanged("VolSurface_");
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
        /// Builds a fresh CEVLocalVolView on each call and binds it to this instance through
        /// read_model.
        /// </summary>
        public override Control view()
        {
            CEVLocalVolView retVal = new CEVLocalVolView();
            retVal.read_model(this);
            return retVal;
        }
        public override void default_value_build()
        {
        }
        /// <summary>
        /// Writes [PROCESS], then NAME= with Name_ and a semicolon, then the MODEL_TYPE line. After
        /// that come the X0, RF, DIVIDEND, SIGMA and LEVERAGE blocks and the calculations block,
        /// one per line, all sharing the same buildError. The result is also kept in sourceText_.
        /// </summary>
        public override String build_contents(BuildError buildError)
        {
            default_value_build();

            StringBuilder strBuild = new StringBuilder();
            strBuild.AppendLine(@"[PROCESS]");
            strBuild.AppendLine(@"NAME=" + Name_ + ";");
            // Written in upper case, for example ModelType.CEV_LocalVol gives "CEV_LOCALVOL".
            // editor_build parses it ignoring case.
            strBuild.AppendLine(@"MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");
            strBuild.AppendLine(X0_.build_contents(buildError));
            strBuild.AppendLine(RfCurve_.build_contents(buildError));
            strBuild.AppendLine(DivCurve_.build_contents(buildError));
            strBuild.AppendLine(VolSurface_.build_contents(buildError));
            strBuild.AppendLine(Leverage_.build_contents(buildError));
            strBuild.AppendLine(CalculationViewModel_.build_contents(buildError));
            sourceText_ = strBuild.ToString();
            return sourceText_;
        }
        /// <summary>
        /// Always returns an empty string, because the builder is never appended to.
        /// </summary>
        public string longTerm_value_build()
        {
            StringBuilder strbuild = new StringBuilder();
            return strbuild.ToString();
        }

        /// <summary>
        /// Reverses build_contents: NAME and MODEL_TYPE come straight from KeyMap_, then each input
        /// reads its own entries from the same map before calculation_parsing handles the
        /// calculations.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // A MODEL_TYPE value that names no ModelType member makes Enum.Parse throw
            // ArgumentException. A valid but different member is accepted and replaces
            // Model_Type_.
            Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
            X0_.editor_build(KeyMap_);
            RfCurve_.editor_build(KeyMap_);
            DivCurve_.editor_build(KeyMap_);
            volSurface_.editor_build(KeyMap_);
            Leverage_.editor_build(KeyMap_);
            calculation_parsing();
        }
        /// <summary>
        /// Loads the "CEVLOCALVOLNEW" template text. A SelectOwn result of zero means no row was found
        /// and throws. read_input has to run before editor_build, because editor_build reads
        /// KeyMap_.
        /// </summary>
        public override void build_new_model()
        {
            DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB tb = new DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB();
            tb.PROCESS_ID = "CEVLOCALVOLNEW";
            if (tb.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }
            read_input(tb.PROCESS_TXT);
            editor_build();
        }
        public void setDriftCurve(List<string> tenor,  InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {

        }
        public override void setParameter(CalibrationParameterData parameter)
        {
            throw new NotImplementedException();
        }
        public override void setParameter(ModelParameter parameter)
        {
            // A null argument, or one of another ModelParameter type, falls back to a new
            // CEVLocalVolModelParameter, so the inputs take that object's default values instead
            // of failing.
            CEVLocalVolModelParameter cevParam = parameter as CEVLocalVolModelParameter ?? new CEVLocalVolModelParameter();
            // Values and curve and surface data are pushed into the existing input objects rather
            // than replacing them.
            X0_.Value_ = cevParam.X0_;
            RfCurve_.setCurveData(cevParam.RfCurve_.YieldTsCurveData_);
            DivCurve_.setCurveData(cevParam.DivCurve_.YieldTsCurveData_);
            VolSurface_.setSurfaceData(cevParam.VolSurface_);
            Leverage_.Value_ = cevParam.Leverage_;
        }
        /// <summary>
        /// Points every input's variable reference, including the surface's, at a variable named
        /// "None". It then applies the values from the "template_cevlocalvol" JSON template.
        /// </summary>
        public override void load_json_template()
        {
            CEVLocalVolModelParameter cevParam = new CEVLocalVolModelParameter();
            x0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            rfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            divCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            VolSurface_.VolTsSurface_Ref_ = new VolSurfaceVariable() { Name_ = "None" };
            leverage_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            // Loading happens after the references are reset, and setParameter then writes the
            // template's values into the inputs.
            cevParam.load_json_template("template_cevlocalvol");
            setParameter(cevParam);
        }
        /// <summary>
        /// Reports X0_'s current value as the process's initial value.
        /// </summary>
        public override double initial_value()
        {
            return X0_.Value_;
        }
        /// <summary>
        /// Returns a new CEVLocalVolModelParameter carrying only this model's type; no input values
        /// are copied into it.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            ModelParameter retVal = new CEVLocalVolModelParameter();
            retVal.ModelType_ = Model_Type_;
            return retVal;
        }
    }
}
