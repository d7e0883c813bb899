/*
 * Latex-expression calculation named "ValueX2", with calculation type ValueX2.
 */
namespace ScenarioGenerator
{
    public class ValueX2Calculation : LatexExpressionCalculation
    {
        public ValueX2Calculation()
            : base("ValueX2")
        {
            Calc_Type_ = CalcType.ValueX2;
        }
    }
}
