/*
 * Empty view model with no state or behaviour.
 */
namespace ScenarioGenerator
{
    public class ScenarioResultExploreViewModel
    {

        public ScenarioResultExploreViewModel()
        {
        }

        
    }
}
