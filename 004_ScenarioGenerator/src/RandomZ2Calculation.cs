/*
 * Latex-expression calculation named "RandomZ2", with calculation type RandomZ2.
 */
namespace ScenarioGenerator
{
    public class RandomZ2Calculation : LatexExpressionCalculation
    {
        public RandomZ2Calculation()
            : base("RandomZ2")
        {
            Calc_Type_ = CalcType.RandomZ2;
        }
    }
}
