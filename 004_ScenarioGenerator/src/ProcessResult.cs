using System.Collections.Generic;

namespace ScenarioGenerator
{
    /// <summary>
    /// Results of one process within one shock of a scenario: one ProcessCalculationResult per
    /// calculation (the value first).
    /// </summary>
    public class ProcessResult
    {
        public ProcessResult(ScenarioShockResult owner, string name)
        {
            OwnerScenario_ = owner;
            Name_ = name;
            ProcessCalculationResultList_ = new List<ProcessCalculationResult>();
        }

        public string Name_ { get; set; }

        public ScenarioShockResult OwnerScenario_ { get; set; }

        public List<ProcessCalculationResult> ProcessCalculationResultList_ { get; set; }
    }
}
