/*
 * Sums policy positions into one and computes Greek positions on the total.
 */
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class PoliciesInforce
    {
        public PoliciesInforce()
        {
        }
        public List<PolicyPosition> PolicyPositionList_
        {
            get;
            set;
        }

        public GreekPositions greeks()
        {
            PolicyPosition totalPolicy = new PolicyPosition();
            // The total takes the first non-null product and the summed quantity, so quantities 2
            // and 3 with Delta 0.1 give a Delta amount of 0.5. An empty list leaves no product,
            // and greekPositions then throws.
            foreach (PolicyPosition policy in PolicyPositionList_)
            {
                totalPolicy.merge(policy);
            }
            GreekPositions greeks = totalPolicy.greekPositions();

            return greeks;
        }
    }
}
