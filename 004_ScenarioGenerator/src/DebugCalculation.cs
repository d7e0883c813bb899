/*
 * Builds a minimal "[CALCULATION]" header for a debug output named after the string or _Type it is
 * given, with its calculation type fixed to Debug. It writes no instrument, arguments or output
 * lines, and it reads back only its name and type.
 */
using InstrumentMx;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class DebugCalculation : Calculation
    {
        public enum _Type { Alpha, Drift, Sigma, FittingCurve };

        public DebugCalculation(string name)
        {
            Name_ = name;
            SectionName_ = name;
            Calc_Type_ = CalcType.Debug;
        }
        /// <summary>
        /// Uses the enum name as both names; for example, _Type.FittingCurve gives "FittingCurve".
        /// </summary>
        public DebugCalculation(_Type _type)
        {
            Name_ = _type.ToString();
            SectionName_ = _type.ToString();
            Calc_Type_ = CalcType.Debug;
        }

        /// <summary>
        /// Calls default_value_build before writing the header.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("PARA_TYPE=" + ParaType_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");

            return sb.ToString();
        }

        public override System.Windows.Controls.Control view()
        {
            var calc_view = new DebugCalculationView();
            return calc_view;
        }

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // CALC_TYPE is written upper-cased, for example "DEBUG", so the parse ignores case; an
            // unknown name makes Enum.Parse throw.
            Calc_Type_ = (CalcType)System.Enum.Parse(calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            // MODEL_CATEGORY and PARA_TYPE are not read; the category is always set to Debug.
            ModelCategory_ = ModelCategoryEnum.Debug;
        }

        public override void load_from_json(JObject json)
        {

        }

        public override System.Windows.Controls.Control new_view()
        {
            var view = new DebugCalculationView();
            return view;
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new System.NotImplementedException();
        }
    }
}
