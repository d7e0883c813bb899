/*
 * Maps rows of table TRADABLE_OTC_VANILLA_IRS; all four columns are strings, so Select with none
 * of them assigned builds no WHERE clause and returns the whole table.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table TRADABLE_OTC_VANILLA_IRS.</summary>
    public class clsTRADABLE_OTC_VANILLA_IRS_TB : clsTB_Base<clsTRADABLE_OTC_VANILLA_IRS_TB>
    {
        public string INST_CD { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_TENOR { get { return Get<string>(); } set { Set(value); } }
        public string LEG_TENOR { get { return Get<string>(); } set { Set(value); } }
        public string FLOATING_INDEX_CD { get { return Get<string>(); } set { Set(value); } }
    }
}
