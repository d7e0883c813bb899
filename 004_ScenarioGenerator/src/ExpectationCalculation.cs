/*
 * Latex-expression calculation named "Expectation", with calculation type Expectation.
 */
namespace ScenarioGenerator
{
    public class ExpectationCalculation : LatexExpressionCalculation
    {
        public ExpectationCalculation()
            : base("Expectation")
        {
            Calc_Type_ = CalcType.Expectation;
        }
    }
}
