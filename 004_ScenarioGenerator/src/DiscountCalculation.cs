/*
 * Declares an empty class with no members and no behavior.
 */
namespace ScenarioGenerator
{
    public class DiscountCalculation
    {
    }
}
