/*
 * Base class whose only member is a settable WhereCondition.
 */
using System.Data.Common;
using DatabaseLayer;
using Newtonsoft.Json;

namespace InsuranceHedge
{
    public class DAO
    {
        public WhereCondition WhereCondition_
        {
            get;set;

        }
    }
}
