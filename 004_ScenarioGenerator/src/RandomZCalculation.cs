/*
 * Latex-expression calculation named "RandomZ", with calculation type RandomZ.
 */
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class RandomZCalculation : LatexExpressionCalculation
    {
        public RandomZCalculation()
            : base("RandomZ")
        {
            Calc_Type_ = CalcType.RandomZ;
        }
    }
}
