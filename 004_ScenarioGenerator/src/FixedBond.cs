/*
 * Writes a fixed bond as a CALCULATION block and reads edited values back from the key map. The
 * argument object is a FixedBondArgument, so the coupon inputs sit alongside the inherited zero
 * bond ones.
 */
using System.Text;

namespace ScenarioGenerator
{
    /// <summary>
    /// Fixed coupon bond calculation: the zero bond inputs plus the coupon rate and coupon tenor.
    /// CalculationInfoTag maps FIXEDBOND and FIXED_BOND to this class.
    /// </summary>
    public class FixedBond : ZeroBond
    {
        public FixedBond()
        {
            SectionName_ = "FixedBond";
            CalculationName_ = "Fixed Bond";
            Calc_Type_ = CalcType.FixedBond;
            ModelCategory_ = ModelCategoryEnum.InterestRate;
            // Replaces whatever argument the base constructor set, because build_contents and
            // editor_build treat InputArgument_ as a FixedBondArgument.
            InputArgument_ = new FixedBondArgument();
        }

        public override string build_contents(BuildError buildError)
        {
            // Defaults are applied before writing. The block then lists the name, calc type and
            // model category in upper case, e.g. CALC_TYPE=FIXEDBOND;, followed by the argument
            // lines.
            default_value_build();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + Calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            sb.AppendLine(InputArgument_.build_contents<FixedBondArgument>(buildError));

            return sb.ToString();
        }

        public override void editor_build()
        {
            // The base reads the zero bond keys first, and KeyMap_ must then also hold COUPON_RATE
            // and COUPON_TENOR.
            base.editor_build();

            FixedBondArgument fixedBondArgument = InputArgument_ as FixedBondArgument;
            fixedBondArgument.COUPON_RATE = KeyMap_["COUPON_RATE"].ToDouble();
            fixedBondArgument.COUPON_TENOR = KeyMap_["COUPON_TENOR"].Value_;
        }

        public class FixedBondArgument : ZeroBondArgument
        {
            public FixedBondArgument()
            {
                // New bonds start at a 3% coupon paid every three months until the user edits
                // them.
                COUPON_RATE = 0.03;
                COUPON_TENOR = "3M";
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public double COUPON_RATE { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public string COUPON_TENOR { get; set; }
        }
    }
}
