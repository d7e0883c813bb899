/*
 * Walks a day's policy positions and calls the empty calculate method once per position. A null
 * PolicyPositionList_ throws.
 */
using System;

namespace InsuranceHedge
{
    public class Insurance_policyPricer
    {
        public Insurance_policyPricer()
        {

        }

        public void evaluate(DayPolicyPositions dayPolicyPositions, DateTime refDate)
        {
            foreach (PolicyPosition policyPosition in dayPolicyPositions.PolicyPositionList_)
            {
                calculate();
            }
        }
        private void calculate()
        {
        }

        public void dbCommit()
        {
        }
    }
}
