/*
 * Holds five inputs for a process tagged as the constant CEV model type (initial value, risk-free
 * rate, dividend rate, volatility, leverage) and turns them into and back from a [PROCESS] text
 * block. Each input is a ValueRef subclass that builds its own text fragment and reads its own
 * keys. build_contents writes a header, the five fragments in fixed order and the calculation
 * block. editor_build reads NAME, MODEL_TYPE and each input back from KeyMap_. setParent hands
 * every input the scenario's variables section and the calculation model its calculations section.
 * load_json_template and setParameter fill values from a JSON-backed parameter object.
 */
using DatabaseLayer;

using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class CEVConstViewModel : ProcessModel
    {
        /// <summary>
        /// Plain holder with one double per input.
        /// </summary>
        public class Parameter
        {
            public double X0_ { get; set; }
            public double RF_ { get; set; }
            public double Dividend_ { get; set; }
            public double Sigma_ { get; set; }
            public double Leverage_ { get; set; }
        }

        /// <summary>
        /// Backing fields: setParent and build_contents use them directly, while the constructor,
        /// editor_build and setParameter go through the properties, which raise change
        /// notifications.
        /// </summary>
        protected ValueRef x0_;
        private ValueRef rf_;
        private ValueRef dividend_;
        protected ValueRef sigma_;
        protected ValueRef leverage_;

        public CEVConstViewModel()
        {
            BuiltInName_ = "CEVConst";
            SectionName_ = "CEVConst";
            ProcessModelName_ = "Constant Elasticity Variance Model(Const)";
            Model_Type_ = ModelType.CEV_Const;
            MeasureEnum_ = MeasureEnum.Neutral;
            Image_ = System.Windows.Application.Current.TryFindResource("cev_const_section_icon") as BitmapImage;

            // All five inputs share this one label width, and each goes through its property
            // setter so the view is notified.
            double w = SystemVariable.LabelWidth.LabelWith1_;
            X0_ = new DefaultValueRef() { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = w };
            RF_ = new RateValueRef() { Name_ = "RF", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = w };
            Dividend_ = new RateValueRef() { Name_ = "DIVIDEND", LabelName_ = SystemVariable.LabelName.DividendRate_, LabelWidth_ = w };
            Sigma_ = new SigmaeValueRef() { Name_ = "SIGMA", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = w };
            Leverage_ = new DefaultValueRef() { Name_ = "LEVERAGE", LabelName_ = SystemVariable.LabelName.Leverage_, LabelWidth_ = w };
        }

        public ValueRef X0_
        {
            get { return x0_; }
            set
            {
                // The check compares references, so assigning the same ValueRef again raises no
                // PropertyChanged.
                if(x0_ != value)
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
                if(rf_ != value)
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
                if(dividend_ != value)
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
                if(sigma_ != value)
                {
                    sigma_ = value;
                    RaisePropertyChanged("Sigma_");
                }
            }
        }

        public ValueRef Leverage_
        {
            get { return leverage_; }
            set
            {
                if(leverage_ != value)
                {
                    leverage_ = value;
                    RaisePropertyChanged("Leverage_");
                }
            }
        }

        /// <summary>
        /// The section's Parent_ must be a ScenarioInfo, or the casts throw InvalidCastException.
        /// Each input gets the variables section before its refresh call.
        /// </summary>
        public override void setParent(Section section)
        {
            this.Parent_ = section;
            VariablesSection vs = ((ScenarioInfo)section.Parent_).variablesSection();
            CalculationsSection cs = ((ScenarioInfo)section.Parent_).calculationSection();
            CalculationViewModel_.CalculationsSection_ = cs;
            x0_.VariablesSection_ = vs;
            x0_.refresh_value_variable();
            rf_.VariablesSection_ = vs;
            rf_.refresh_value_variable();
            dividend_.VariablesSection_ = vs;
            dividend_.refresh_value_variable();
            sigma_.VariablesSection_ = vs;
            sigma_.refresh_value_variable();
            leverage_.VariablesSection_ = vs;
            leverage_.refresh_value_variable();
        }

        public override Control view()
        {
            CEVConstView v = new CEVConstView();
            v.read_model(this);
            return v;
        }

        /// <summary>
        /// Has no body here, so the call at the start of build_contents does nothing for this
        /// model.
        /// </summary>
        public override void default_value_build()
        {

        }

        /// <summary>
        /// Output order is fixed: header, NAME, upper-cased MODEL_TYPE, then X0, RF, DIVIDEND,
        /// SIGMA, LEVERAGE, then the calculation block. For example, CEV_Const is written as
        /// "MODEL_TYPE=CEV_CONST;". The text is also kept in sourceText_.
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
            sb.AppendLine(leverage_.build_contents(buildError));
            sb.AppendLine(CalculationViewModel_.build_contents(buildError));
            sourceText_ = sb.ToString();
            return sourceText_;
        }

        /// <summary>
        /// The case-insensitive Enum.Parse is what lets "CEV_CONST", as written by build_contents,
        /// map back to ModelType.CEV_Const.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Model_Type_ =
                (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
            // Each input reads its own entries from the shared KeyMap_; calculation_parsing runs
            // last, after every input is read.
            X0_.editor_build(KeyMap_);
            RF_.editor_build(KeyMap_);
            Dividend_.editor_build(KeyMap_);
            Sigma_.editor_build(KeyMap_);
            Leverage_.editor_build(KeyMap_);
            calculation_parsing();
        }

        /// <summary>
        /// Loads the stored template text with id "CEVCONSTNEW". SelectOwn returning 0 is treated
        /// as no row and throws. The text is passed to read_input before editor_build reads
        /// KeyMap_.
        /// </summary>
        public override void build_new_model()
        {
            clsPROCESS_TEMPLATE_TXT_TB process_template_txt = new clsPROCESS_TEMPLATE_TXT_TB();
            process_template_txt.PROCESS_ID = "CEVCONSTNEW";
            if (process_template_txt.SelectOwn() == 0)
                throw new Exception("process is no exist");
            this.read_input(process_template_txt.PROCESS_TXT);
            editor_build();
        }

        /// <summary>
        /// Only four inputs get a fresh ValueVariable named "None"; Leverage_ keeps whatever
        /// reference it had. The JSON template "template_cevconst" is then loaded and its selected
        /// data applied through setParameter.
        /// </summary>
        public override void load_json_template()
        {
            CEVConstModelParameter cevConstmodelParamter = new CEVConstModelParameter();

            X0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            RF_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            Dividend_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            Sigma_.Value_Ref_ = new ValueVariable() { Name_ = "None" };

            cevConstmodelParamter.load_json_template("template_cevconst");
            setParameter(cevConstmodelParamter);
        }

        public override void setParameter(ModelParameter parameter)
        {
            // The as-cast gives null for any other ModelParameter type, and the next line then
            // throws NullReferenceException.
            CEVConstModelParameter defaultParameter = parameter as CEVConstModelParameter;

            // Values are copied from SelectedParameterData_ one by one, and Rf_ and Div_ there map
            // onto RF_ and Dividend_ here.
            X0_.Value_ = defaultParameter.SelectedParameterData_.X0_;
            RF_.Value_ = defaultParameter.SelectedParameterData_.Rf_;
            Dividend_.Value_ = defaultParameter.SelectedParameterData_.Div_;
            Sigma_.Value_ = defaultParameter.SelectedParameterData_.Sigma_;
            Leverage_.Value_ = defaultParameter.SelectedParameterData_.Leverage_;
        }

        public override void setParameter(CalibrationParameterData parameter)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns the current numeric value of the X0 input.
        /// </summary>
        public override double initial_value()
        {
            return X0_.Value_;
        }

        /// <summary>
        /// Only ModelType_ is set on the returned object; none of the five input values are copied
        /// into it.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            CEVConstModelParameter i = new CEVConstModelParameter();
            i.ModelType_ = model_Type_;
            return i;
        }
    }
}
