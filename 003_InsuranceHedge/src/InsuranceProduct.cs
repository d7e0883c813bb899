/*
 * Defines an abstract product keyed by a policy id, with insurance and option type enums. It also
 * defines one concrete subclass, which only forwards the id.
 */
using System.Collections.Generic;

namespace InsuranceHedge
{
    public abstract class Insurance_product
    {
        public enum InsuranceType { VA, VL, VUL, VULS };

        public enum OptionType { GMDB, GMDB_S, GMAB, GLWB, GMWB, GMIB }

        public Insurance_product(string policy_id)
        {
            Policy_ID_ = policy_id;
        }

        public string Policy_ID_
        {
            get;
            set;
        }

        public List<Greek> greek(List<InsuranceType> optionList = null)
        {
            Greek_DAO greekDB = new Greek_DAO();

            // Both branches call Greek_DAO.select, so every call returns the same three fixed
            // Greeks whatever optionList holds, including null.
            if (optionList == null || optionList.Count == 0)
            {
                return greekDB.select();
            }
            else
            {
                return greekDB.select();
            }
        }
    }

    public class 더든든_Insurance_product : Insurance_product
    {
        public 더든든_Insurance_product(string policy_id): base(policy_id)
        {


        }


    }
}
