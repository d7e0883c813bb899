/*
 * Latex-expression calculation named "ValueX1", with calculation type ValueX1.
 */
namespace ScenarioGenerator
{
    public class ValueX1Calculation : LatexExpressionCalculation
    {
        public ValueX1Calculation()
            : base("ValueX1")
        {
            Calc_Type_ = CalcType.ValueX1;
        }
    }
}
