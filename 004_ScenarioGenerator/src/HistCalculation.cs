/*
 * An abstract calculation item base that adds no members or behavior.
 */
namespace ScenarioGenerator
{
    public abstract class HistCalculation : AdditionalCalculationItem
    {
        public HistCalculation()
        { }
    }
}
