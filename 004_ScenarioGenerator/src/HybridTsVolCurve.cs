/*
 * Hybrid curve built on a volatility term structure named "HYBRID".
 */
namespace ScenarioGenerator
{
    public class HybridTsVolCurve : HybridTsCurve
    {
        public HybridTsVolCurve()
        {
            TsCurve_ = new VolTsCurve { Name_ = "HYBRID" };
        }
    }
}
