/*
 * Subclass of Insurance_policyPricer that adds nothing to it.
 */
namespace InsuranceHedge
{
    public class InsuranceRegacyPricer : Insurance_policyPricer
    {
        public InsuranceRegacyPricer() 
        {
        
        }

        
    }
}
