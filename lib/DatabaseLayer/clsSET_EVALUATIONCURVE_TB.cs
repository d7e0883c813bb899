/*
 * Maps rows of table SET_EVALUATIONCURVE; assigning only SETTING_ID and then calling Select
 * returns every INDEX_CD and CURVE_ID row of that setting.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SET_EVALUATIONCURVE.</summary>
    public class clsSET_EVALUATIONCURVE_TB : clsTB_Base<clsSET_EVALUATIONCURVE_TB>
    {
        public string SETTING_ID { get { return Get<string>(); } set { Set(value); } }
        public string INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public string CURVE_ID { get { return Get<string>(); } set { Set(value); } }
    }
}
