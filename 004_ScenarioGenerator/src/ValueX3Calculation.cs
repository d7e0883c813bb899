/*
 * Fixed calculation named "ValueX3" with type ValueX3. It produces empty build text, uses
 * UnknownCalculationView for both views, and restores only its name and type from KeyMap_.
 */
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class ValueX3Calculation : Calculation
    {
        public ValueX3Calculation()
        {
            // Sets Name_ and SectionName_.
            Name_ = "ValueX3";
            SectionName_ = "ValueX3";
            Calc_Type_ = CalcType.ValueX3;
        }

        /// <summary>
        /// Returns an empty string, so this calculation adds no "[CALCULATION]" lines.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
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
            // CALC_TYPE is parsed with case ignored, so "VALUEX3" maps back to ValueX3; an unknown
            // name throws.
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
