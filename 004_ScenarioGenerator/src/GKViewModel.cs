/*
 * Holds the editor-side settings of a Garman-Kohlhagen FX process: an initial value, domestic and
 * foreign risk-free yield curves, a volatility curve and the two currency codes. The constructor
 * sets defaults and registers an expectation graph and three predefined calculations. setParent
 * must run once the model sits under a scenario, because it hands every parameter the scenario's
 * variables section before refreshing it. build_contents writes the model as a [PROCESS] block of
 * KEY=VALUE; lines. editor_build reads the same keys back from KeyMap_, which build_new_model
 * loads from a database template through read_input, while load_json_template fills values from a
 * JSON template through setParameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using DatabaseLayer;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using InsuranceHedge;

namespace ScenarioGenerator
{
    public class GKViewModel : ProcessModel
    {
        protected ValueRef x0_;
        /// <summary>
        /// The setter raises PropertyChanged only when a different reference is assigned, so
        /// setting the same object again notifies no binding.
        /// </summary>
        public ValueRef X0_
        {
            get { return x0_; }
            set
            {
                if (x0_ != value)
                {
                    x0_ = value;
                    RaisePropertyChanged("X0_");
                }
            }
        }
        /// <summary>
        /// Plain auto-property with no change notification, so a bound view does not see
        /// assignments made by editor_build.
        /// </summary>
        public InstrumentMx.CurrencyEnum DomesticCurrency_ { get; set; }

        private YieldTsCurve domRfCurve_;
        public YieldTsCurve DomRfCurve_
        {
            get { return domRfCurve_; }
            set
            {
                if (domRfCurve_ != value)
                {
                    domRfCurve_ = value;
                    RaisePropertyChanged("DomRfCurve_");
                }
            }
        }


        public InstrumentMx.CurrencyEnum ForeignCurrency_ { get; set; }

        private YieldTsCurve forRfCurve_;

        public YieldTsCurve ForRfCurve_
        {

            get { return forRfCurve_; }
            set
            {
                if (forRfCurve_ != value)
                {
                    forRfCurve_ = value;
                    RaisePropertyChanged("ForRfCurve_");
                }
            }
        }

        protected VolTsCurve volCurve_;
        public VolTsCurve VolCurve_
        {
            get
            {
                return volCurve_;
            }
            set
            {
                if (volCurve_ != value)
                {
                    volCurve_ = value;
                    RaisePropertyChanged("VolCurve_");
                }
            }
        }

        public GKViewModel()
        {
            BuiltInName_ = "GarmanKohlhagen";
            SectionName_ = "GarmanKohlhagen";
            ProcessModelName_ = "Garman Kohlhagen Model";
            Model_Type_ = ModelType.GarmanKohlhagen;
            MeasureEnum_ = MeasureEnum.Neutral;
            Image_ = Application.Current.TryFindResource("gk_section_icon") as BitmapImage;

            DomesticCurrency_ = InstrumentMx.CurrencyEnum.USD;
            // Defaults only: editor_build replaces both currencies from the DOMESTIC_CURRENCY and
            // FOREIGN_CURRENCY keys.
            ForeignCurrency_ = InstrumentMx.CurrencyEnum.KRW;

            X0_ = new DefaultValueRef() { Name_ = "X0", LabelName_ = "Initial X" };
            DomRfCurve_ = new YieldTsCurve() { Name_ = "DOMESTIC_RF", LabelName_ = "Domestic Risk Free Rate" };            
            ForRfCurve_ = new YieldTsCurve() { Name_= "FOREIGN_RF", LabelName_ = "Foreign Risk Free Rate" };            
            // Unlike the three lines above, this assigns the field, so no VolCurve_ change
            // notification is raised here.
            volCurve_ = new VolTsCurve() { Name_ = "SIGMA", LabelName_ = "Volatility(Per Year)" };

            // The expectation view receives this model instance itself, not a copy of its current
            // values.
            var expGraph = new ParameterLineGraph() { Name_ = "Expectation", ILineGraphView_ = new GKUnconditionalExpectation(this) };

            LineGraphViewModel_.ParameterLineGraph_.Add(expGraph);
            // Limits the calculation types offered for this model to these two.
            CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>() {Calculation.CalcType.VanillaEqIndexOption, Calculation.CalcType.HistVolatility};
            CalculationViewModel_.PredefindedCalculation_ = new List<Calculation> 
            { 
                new DriftCalculation() { LatexText_ = LatexFormula.GK.Drift }, 
                new SigmaCalculation() { LatexText_ = LatexFormula.GK.Sigma }, 
                new RandomZCalculation() { LatexText_ = LatexFormula.GK.RandomZ } 
            };
            Description_ = "Extended Black–Scholes model that cope with the presence of two interest rates (one for each currency) for pricing foreign currency options";
        }

        /// <summary>
        /// Expects section.Parent_ to be a ScenarioInfo, or the cast throws. Each parameter gets
        /// the variables section before its refresh call, so the refresh runs against the current
        /// scenario's variables.
        /// </summary>
        public override void setParent(Section section)
        {
            this.Parent_ = section;
            var variableSection = ((ScenarioInfo)section.Parent_).variablesSection();
            var calculationsSection = ((ScenarioInfo)section.Parent_).calculationSection();
                
            CalculationViewModel_.CalculationsSection_ = calculationsSection;
            x0_.VariablesSection_ = variableSection;
            x0_.refresh_value_variable();
            domRfCurve_.VariablesSection_ = variableSection;
            domRfCurve_.refresh_curve_variable();
            forRfCurve_.VariablesSection_ = variableSection;
            forRfCurve_.refresh_curve_variable();
            volCurve_.VariablesSection_ = variableSection;
            volCurve_.refresh_curve_variable();
        }

        public override System.Windows.Controls.Control view()
        {
            GKView control = new GKView();

            control.read_model(this);
            return control;
        }

        public override void default_value_build()
        {
        }

        /// <summary>
        /// default_value_build runs first and is empty in this class. Each nested build_contents
        /// appends its own lines under the header. The result is also kept in sourceText_.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();

            StringBuilder sb = new StringBuilder();

            sb.AppendLine("[PROCESS]");
            sb.AppendLine("NAME=" + Name_ + ";");
            // Reads the field rather than the property; for ModelType.GarmanKohlhagen this writes
            // "MODEL_TYPE=GARMANKOHLHAGEN;".
            sb.AppendLine("MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");

            sb.AppendLine("DOMESTIC_CURRENCY=" + DomesticCurrency_.ToString().ToUpper() + ";");
            sb.AppendLine("FOREIGN_CURRENCY=" + ForeignCurrency_.ToString().ToUpper() + ";");

            sb.AppendLine(X0_.build_contents(buildError));
            sb.AppendLine(DomRfCurve_.build_contents(buildError));
            sb.AppendLine(ForRfCurve_.build_contents(buildError));          
            sb.AppendLine(VolCurve_.build_contents(buildError));                    
            sb.AppendLine(CalculationViewModel_.build_contents(buildError));
            sourceText_ = sb.ToString();
            return sourceText_;
        }

        /// <summary>
        /// Reverses build_contents. Enum.Parse is called with ignoreCase true, so the upper-cased
        /// text written there, such as "GARMANKOHLHAGEN", parses back to ModelType.GarmanKohlhagen.
        /// The calculations are parsed last, after every parameter has been read.
        /// </summary>
        public override void editor_build()
        {                                    
            Name_ = KeyMap_["NAME"].Value_;
            Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

            X0_.editor_build(KeyMap_);            
            DomesticCurrency_ = KeyMap_["DOMESTIC_CURRENCY"].ToEnum<InstrumentMx.CurrencyEnum>();
            DomRfCurve_.editor_build(KeyMap_);
            ForeignCurrency_ = KeyMap_["FOREIGN_CURRENCY"].ToEnum<InstrumentMx.CurrencyEnum>();
            ForRfCurve_.editor_build(KeyMap_);            
            volCurve_.editor_build(KeyMap_);
            calculation_parsing();
        }
        
        public override void build_new_model()
        {
            clsPROCESS_TEMPLATE_TXT_TB txtTb = new clsPROCESS_TEMPLATE_TXT_TB();
            txtTb.PROCESS_ID = "GKNEW";

            // A zero result from SelectOwn is treated as a missing GKNEW template, and no model
            // text is read.
            if (txtTb.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }
            read_input(txtTb.PROCESS_TXT);
            editor_build();
        }

        public void setDriftCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
            
        }

        /// <summary>
        /// The as cast gives null for any parameter that is not a GKModelParameter, so the next
        /// line then throws NullReferenceException. Only the curve data is copied into the existing
        /// curves, not the curve objects.
        /// </summary>
        public override void setParameter(ModelParameter parameter)
        {
            GKModelParameter castedParameter = parameter as GKModelParameter;
            x0_.Value_ = castedParameter.X0_;
            DomRfCurve_.setCurveData(castedParameter.DomRfCurve_.YieldTsCurveData_);
            ForRfCurve_.setCurveData(castedParameter.ForRfCurve_.YieldTsCurveData_);
            VolCurve_.setCurveData(castedParameter.VolCurve_.VolTsCurveData_);
        }

        /// <summary>
        /// Every variable reference is reset to a variable named "None" before the template values
        /// are applied, so the loaded values are not tied to scenario variables.
        /// </summary>
        public override void load_json_template()
        {
            GKModelParameter parameter = new GKModelParameter();
            X0_.Value_Ref_ = new ValueVariable() {  Name_ = "None" };
            DomRfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() {  Name_ = "None" };
            ForRfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };                                         

            VolCurve_.VolTsCurve_Ref_ = new VolCurveVariable() { Name_ = "None" };
            
            parameter.load_json_template("template_gk");
            setParameter(parameter);            
        }

        public override double initial_value()
        {
            // Used as the process's starting level, read directly from X0_.
            return X0_.Value_;
        }

        public override void setParameter(CalibrationParameterData parameter)
        {
        }

        /// <summary>
        /// Only the model type is set on the returned parameter; no curve or X0 data is copied into
        /// it.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            return new GKModelParameter() { ModelType_ = model_Type_ };
        }
    }
}
