/*
 * Latex-expression calculation named "Sigma", with calculation type Sigma.
 */
namespace ScenarioGenerator
{
    public class SigmaCalculation : LatexExpressionCalculation
    {
        public SigmaCalculation()
            : base("Sigma")
        {
            Calc_Type_ = CalcType.Sigma;
        }
    }
}
