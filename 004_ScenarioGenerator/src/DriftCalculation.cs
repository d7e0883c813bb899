/*
 * Latex-expression calculation named "Drift", with calculation type Drift.
 */
namespace ScenarioGenerator
{
    public class DriftCalculation : LatexExpressionCalculation
    {
        public DriftCalculation()
            : base("Drift")
        {
            Calc_Type_ = CalcType.Drift;
        }
    }
}
