/*
 * Fetches policy positions through INSR_PolicyDataManager_DAO into PolicyPositionList_. The list
 * stays null until selectPolicyData runs, and each call replaces it with a fresh result.
 */
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class INSR_PolicyDataManager
    {
        public List<PolicyPosition> PolicyPositionList_;
        public INSR_PolicyDataManager()
        {
        }


        public PolicyTableSelectCondition PolicyTableSelectCondition_
        {
            get;
            set;
        }


        public void selectPolicyData()
        {
            INSR_PolicyDataManager_DAO dao = new INSR_PolicyDataManager_DAO();
            PolicyPositionList_ = dao.select();
        }  
    }
}
