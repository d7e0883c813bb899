using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SYS_USER_INFO.</summary>
    public class clsSYS_USER_INFO_TB : clsTB_Base<clsSYS_USER_INFO_TB>
    {
        public string EMAIL { get { return Get<string>(); } set { Set(value); } }
        public string MODULUS { get { return Get<string>(); } set { Set(value); } }
        public string EXPONENT { get { return Get<string>(); } set { Set(value); } }
        public string LASTTIMESTAMP { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Copies the first row ordered by a column (direction "ASC" or "DESC") into this object; returns the row count.</summary>
        public int SelectOwn_Last(string column, string direction)
        {
            return select_own(select_by(null, "ORDER BY " + column + " " + direction));
        }

        /// <summary>Updates MODULUS, EXPONENT and LASTTIMESTAMP of the user EMAIL.</summary>
        public int Update()
        {
            return update_by(new[] { "EMAIL" }, new[] { "MODULUS", "EXPONENT", "LASTTIMESTAMP" });
        }
    }
}
