/*
 * Declares a factory type whose only member is an empty constructor.
 */
using DatabaseLayer;

namespace InsuranceHedge
{
    public class QL_BarrierOption_Factory
    {
        public QL_BarrierOption_Factory()
        {

        }
    }
}
