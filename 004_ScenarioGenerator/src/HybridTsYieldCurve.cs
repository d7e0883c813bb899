/*
 * Hybrid curve built on a yield term structure named "HYBRID".
 */
namespace ScenarioGenerator
{
    public class HybridTsYieldCurve : HybridTsCurve
    {
        public HybridTsYieldCurve()
        {
            TsCurve_ = new YieldTsCurve { Name_ = "HYBRID" };
        }
    }
}
