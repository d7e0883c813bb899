/*
 * Describes a vanilla equity option calculation: contract inputs that default to one contract and
 * a 500000 multiplier, plus rate and volatility model references. build_contents writes a
 * [CALCULATION] header, the input-argument lines, then the Rf_ and Sigma_ blocks. editor_build
 * reads the same keys back from KeyMap_, converting dates, day counter, compounding and parameter
 * type explicitly. view and new_view both return a VanillaEqOptionView bound to this object.
 */
using System;
using System.Text;
using InstrumentMx;
using Newtonsoft.Json.Linq;
using QLNet;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class VanillaEqOption : Calculation
    {
        public class VanillaEqOptionArgument : InputArgument
        {
            public VanillaEqOptionArgument()
            {
                CONTRACTNUM = 1.0d;
                MULTIPLIER = 500000.0d;
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public double CONTRACTNUM { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public double MULTIPLIER { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public DateTime MATURITY_DATE { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public DateTime PAYOFF_DATE { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(OptionType))]
            public string OPTION_TYPE { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public string STRIKE { get; set; }            
            [Section.Input(InputKeyValue._Type.Value, typeof(DayCounter))]
            public DayCounterEnum DAYCOUNTER { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(Compounding))]
            public Compounding COMPOUNDING { get; set; }
        }

        public ModelValueRef Rf_ { get; set; }

        public ModelValueRef Sigma_ { get; set; }

        /// <summary>
        /// Sets no model category or parameter type, so build_contents writes whatever those
        /// members hold until editor_build reads them.
        /// </summary>
        public VanillaEqOption() : base()
        {
            SectionName_ = "VanillaEqOption";
            CalculationName_ = "Vanilla Equity Option";
            Calc_Type_ = CalcType.VanillaEqOption;
            InputArgument_ = new VanillaEqOptionArgument();

            Rf_ = new ModelValueRef() { Name_ = "Rf" };
            Sigma_ = new ModelValueRef() { Name_ = "Sigma" };
        }

        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine("[CALCULATION]");
            strBuilder.AppendLine("NAME=" + Name_ + ";");
            // Written in the enum's own casing, unlike the upper-cased values beside it;
            // editor_build parses case-insensitively, so it reads back either way.
            strBuilder.AppendLine("CALC_TYPE=" + calc_Type_.ToString() + ";");
            strBuilder.AppendLine("PARA_TYPE=" + ParaType_.ToString().ToUpper() + ";");
            strBuilder.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            // The input block comes before Rf_ and Sigma_, the order editor_build reads them in.
            strBuilder.AppendLine(InputArgument_.build_contents<VanillaEqOptionArgument>(buildError));
            strBuilder.AppendLine(Rf_.build_contents(buildError));
            strBuilder.AppendLine(Sigma_.build_contents(buildError));

            return strBuilder.ToString();
        }

        public override System.Windows.Controls.Control view()
        {
            var view = new VanillaEqOptionView();
            view.read_calc(this);
            return view;
        }

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Calc_Type_ = (CalcType)Enum.Parse(calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();
            // The as-cast relies on the constructor having stored a VanillaEqOptionArgument; any
            // other object would give null and the next line would throw.
            var vanillaArg = InputArgument_ as VanillaEqOptionArgument;
            vanillaArg.editor_build<VanillaEqOptionArgument>(KeyMap_);
            // Dates are read with ToDateTime; the Input attributes declare these keys as string
            // while the properties are DateTime.
            vanillaArg.MATURITY_DATE = KeyMap_["MATURITY_DATE"].ToDateTime();
            vanillaArg.PAYOFF_DATE = KeyMap_["PAYOFF_DATE"].ToDateTime();
            // Set after editor_build, so these explicit conversions replace whatever it
            // assigned.
            vanillaArg.DAYCOUNTER = KeyMap_["DAYCOUNTER"].ToEnum<DayCounterEnum>();
            vanillaArg.COMPOUNDING = ConvertUtil.ToCompounding(KeyMap_["COMPOUNDING"].Value_);
            // build_contents writes this upper-cased, for example MODEL, and ignoreCase parsing
            // maps it back to _ParaType.Model.
            ParaType_ = (_ParaType)Enum.Parse(ParaType_.GetType(), KeyMap_["PARA_TYPE"].Value_, true);
            // Rf_ and Sigma_ read their own keys from the same map, last.
            Rf_.editor_build(KeyMap_);
            Sigma_.editor_build(KeyMap_);
        }

        public override void load_from_json(JObject json)
        {
        }

        public override Control new_view()
        {
            var view = new VanillaEqOptionView();
            view.read_calc(this);
            return view;
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new NotImplementedException();
        }
    }
}
