/*
 * Appends a newly created ScenarioInfo to a given scenario set. The command properties stay null
 * until something assigns them.
 */
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class ScenarioSummaryViewModel
    {
        public ScenarioSummaryViewModel()
        {
        }

        public ICommand ScenarioNewAddCommand_ { get; set; }
        public ICommand ScenarioLoadAddCommand_ { get; set; }

        public void addScenarioNewAdd(ScenarioGeneratorViewModel scenarioSet)
        {
            // The new scenario comes from ScenarioInfo.CreateNew and is added at the end of the
            // set's list.
            ScenarioInfo newScen = ScenarioInfo.CreateNew();

            scenarioSet.ScenarioInfoList_.Add(newScen);
        }

        public void addScenarioLoadAdd()
        {
            
        }
    }
}
