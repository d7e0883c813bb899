/*
 * Stand-by calculation of type Unknown with both names set to "Unknown". It writes nothing, reads
 * nothing and shows the generic UnknownCalculationView.
 */
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class UnknownCalculation : Calculation
    {
        public UnknownCalculation(string calcName)
        {
            Name_ = "Unknown";
            SectionName_ = "Unknown";
            Calc_Type_ = CalcType.Unknown;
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

        /// <summary>
        /// Reads nothing from KeyMap_, so the values set by the constructor stay unchanged.
        /// </summary>
        public override void editor_build()
        {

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
