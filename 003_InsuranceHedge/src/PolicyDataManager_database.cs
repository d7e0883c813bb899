/*
 * Two DAO subclasses whose select methods build their results in code: three policy positions, and
 * an empty list of Greek positions.
 */
using System.Collections.Generic;


namespace InsuranceHedge
{
    public class INSR_PolicyDataManager_DAO: DAO
    {
        public INSR_PolicyDataManager_DAO()
        {
        }
 
        public List<PolicyPosition> select()
        {
            List<PolicyPosition> policyPositions = new List<PolicyPosition>();
            // Each position gets its own product instance, all with the same policy id. Quantity_
            // stays 0, so any Greek amounts computed from these positions are 0.
            PolicyPosition pol = new PolicyPosition();
            pol.Insurance_product_ = new 더든든_Insurance_product("testLifeInsuranceProd_1");
            PolicyPosition pol_1 = new PolicyPosition();
            pol_1.Insurance_product_ = new 더든든_Insurance_product("testLifeInsuranceProd_1");
            PolicyPosition pol_2 = new PolicyPosition();
            pol_2.Insurance_product_ = new 더든든_Insurance_product("testLifeInsuranceProd_1");


            policyPositions.Add(pol);
            policyPositions.Add(pol_1);
            policyPositions.Add(pol_2);
            return policyPositions;
        }
    }

 
    public class INSR_PolicyGreekDataManager_DAO : DAO
    {
        public INSR_PolicyGreekDataManager_DAO()
        {
        }

        public List<Insr_greekPosition> select()
        {
            // Always a new, empty list.
            List<Insr_greekPosition> positions = new List<Insr_greekPosition>();
            return positions;
        }
    }
}
