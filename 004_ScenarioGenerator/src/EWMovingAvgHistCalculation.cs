/*
 * Declares a class holding a single settable double property, with no behavior.
 */
namespace ScenarioGenerator
{
    public class EWMovingAvgHistCalculation
    {
    	public double Labmda_ {get;set;}
    }
}
