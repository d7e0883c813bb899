using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table HITM_CALENDAR.</summary>
    public class clsHITM_CALENDAR_TB : clsTB_Base<clsHITM_CALENDAR_TB>
    {
        public int COUNTRY_TYP { get { return Get<int>(); } set { Set(value); } }
        public string HOLIDAY_DT { get { return Get<string>(); } set { Set(value); } }
        public string DESCRIPTION { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Country of a calendar (the three spellings name the same calendar).</summary>
        public enum COUNTRY_TYP_Type
        {
            KOREA = 0,
            SOUTH_KOREA = KOREA,
            Korea = KOREA,
        }
    }
}
