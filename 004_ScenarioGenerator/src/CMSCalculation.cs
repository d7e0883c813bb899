/*
 * Declares an empty calculation class with no members and no behavior.
 */
namespace ScenarioGenerator
{
    public class CMSCalculation
    {
    }
}
