/*
 * Declares an empty class that holds no state and no behavior.
 */
namespace ScenarioGenerator
{
    public class CalculationOutPutViewModel
    {	
    }
}
