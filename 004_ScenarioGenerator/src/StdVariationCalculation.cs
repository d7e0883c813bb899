/*
 * Latex-expression calculation named "StdVariation", with calculation type StdVariation.
 */
namespace ScenarioGenerator
{
    public class StdVariationCalculation : LatexExpressionCalculation
    {
        public StdVariationCalculation()
            : base("StdVariation")
        {
            Calc_Type_ = CalcType.StdVariation;
        }
    }
}
