/*
 * Subclasses LatexExpressionCalculation, passing ForwardRate to the base and setting Calc_Type_ to
 * ForwardRate.
 */
namespace ScenarioGenerator
{
    public class ForwardRateCalculation : LatexExpressionCalculation
    {
        public ForwardRateCalculation() : base("ForwardRate")
        {
            Calc_Type_ = Calculation.CalcType.ForwardRate;
        }
    }
}
