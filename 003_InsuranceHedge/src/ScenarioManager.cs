/*
 * Carries a scenario list and a current scenario; the constructor sets neither, so both start
 * null.
 */
using System.Collections.Generic;


namespace InsuranceHedge {
  public class ScenarioManager {

    public List<ScenarioInfo> ScenarioInfoList_ { get; set; }

    public ScenarioManager() {
    }

    public ScenarioInfo ScenarioInfo_ { get; set; }

    public void setParallel( double unit ) {

    }

  }
}
