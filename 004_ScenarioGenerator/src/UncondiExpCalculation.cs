/*
 * Latex-expression calculation named "UnconditionalExpectation", with calculation type
 * UnconditionalExpectation.
 */
namespace ScenarioGenerator
{
    public class UncondiExpCalculation : LatexExpressionCalculation
    {
        public UncondiExpCalculation()
            : base("UnconditionalExpectation")
        {
            Calc_Type_ = CalcType.UnconditionalExpectation;
        }
    }
}
