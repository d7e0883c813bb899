/*
 * Declares an empty class that InsuranceBook assigns as the policy select condition.
 */
using DatabaseLayer;

namespace InsuranceHedge
{
    public class PolicyTableSelectCondition
    {
    }
}
