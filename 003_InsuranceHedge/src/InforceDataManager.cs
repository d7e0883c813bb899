/*
 * Holds a settable list of InforceData, which is null until a caller assigns it.
 */
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class InforceDataManager
    {
        public InforceDataManager()
        {

        }

        public List<InforceData> InforceDataList_
        {
            get;
            set;
        }
    }
}
