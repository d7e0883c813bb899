/*
 * Fixed calculation named "Value" with type Value. Its build text is empty, both views are the
 * generic UnknownCalculationView, and editor_build restores only NAME and CALC_TYPE.
 */
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class ValueCalculation : Calculation
    {
        public ValueCalculation()
        {
            Name_ = "Value";
            SectionName_ = "Value";
            // Unlike the other fixed calculations, this one also sets CalculationName_.
            CalculationName_ = "Value";
            Calc_Type_ = CalcType.Value;
        }

        public override string build_contents(BuildError buildError)
        {
            // Returns an empty string, so no "[CALCULATION]" lines come from this calculation.
            return "";
        }

        public override System.Windows.Controls.Control view()
        {
            var view = new UnknownCalculationView();
            return view;
        }

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // The parse ignores case, so "VALUE" maps back to CalcType.Value; an unknown name
            // throws.
            Calc_Type_ = (CalcType)System.Enum.Parse(calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
        }

        public override void load_from_json(JObject json)
        {

        }

        public override System.Windows.Controls.Control new_view()
        {
            var view = new UnknownCalculationView();
            return view;
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new System.NotImplementedException();
        }
    }
}
