/*
 * Describes an equity forward calculation as one [CALCULATION] text section. build_contents writes
 * the name, type, parameter type and model category, then the input-argument lines. editor_build
 * reads the name, type, model category and input arguments back from KeyMap_. Both view methods
 * return an EqForwardView bound to this object.
 */
using InstrumentMx;
using Newtonsoft.Json.Linq;
using QLNet;
using System;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class EqForward : Calculation
    {
        public EqForward()
        {
            SectionName_ = "EqForward";
            CalculationName_ = "Equity Forward";
            Calc_Type_ = CalcType.EqForward;
            ModelCategory_ = ModelCategoryEnum.Equity;
            InputArgument_ = new EqForwardArgument();
        }

        /// <summary>
        /// These inputs are written and read by InputArgument's generic build_contents and
        /// editor_build, called with this type as the type argument.
        /// </summary>
        public class EqForwardArgument : InputArgument
        { 
            public EqForwardArgument()
            {
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public string MATURITY_TENOR { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public string STRIKE { get; set; }            
            [Section.Input(InputKeyValue._Type.Value, typeof(DayCounter))]
            public DayCounterEnum DAYCOUNTER { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(Compounding))]
            public Compounding COMPOUNDING { get; set; }
        }

        /// <summary>
        /// default_value_build runs before any line is written, and the input-argument block is
        /// appended last, after the four header keys.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine("[CALCULATION]");
            strBuilder.AppendLine("NAME=" + Name_ + ";");
            // Written upper-cased; editor_build parses with ignoreCase, so a value such as
            // EQFORWARD reads back as CalcType.EqForward.
            strBuilder.AppendLine("CALC_TYPE=" + calc_Type_.ToString().ToUpper() + ";");
            strBuilder.AppendLine("PARA_TYPE=" + ParaType_.ToString().ToUpper() + ";");
            strBuilder.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            strBuilder.AppendLine(InputArgument_.build_contents<EqForwardArgument>(buildError));

            return strBuilder.ToString();
        }

        public override Control view()
        {
            var view = new EqForwardView();
            view.read_calc(this);
            return view;
        }

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // The enum type comes from the current value's runtime type, so Enum.Parse returns a
            // boxed CalcType that the cast unboxes.
            Calc_Type_ = (CalcType)Enum.Parse(calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();
            InputArgument_.editor_build<EqForwardArgument>(KeyMap_);
        }

        public override void load_from_json(JObject json)
        {
        }

        public override Control new_view()
        {
            var view = new EqForwardView();
            view.read_calc(this);
            return view;
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new NotImplementedException();
        }
    }
}
