/*
 * A HistCalculation subtype whose only member is the string property AvgPeriod_.
 */
namespace ScenarioGenerator
{
    public class MovingAvgHistCalculation : HistCalculation
    {
    	public MovingAvgHistCalculation(): base(){
    
    	}
    	
    	public string AvgPeriod_ {get;set;}
    }
}
