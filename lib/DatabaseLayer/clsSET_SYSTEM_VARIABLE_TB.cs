using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SET_SYSTEM_VARIABLE.</summary>
    public class clsSET_SYSTEM_VARIABLE_TB : clsTB_Base<clsSET_SYSTEM_VARIABLE_TB>
    {
        public string VARIABLE_NM { get { return Get<string>(); } set { Set(value); } }
        public string VALUE { get { return Get<string>(); } set { Set(value); } }

        /// <summary>VARIABLE_NM of the result save folder.</summary>
        public const string SAVELOCATION = "SAVELOCATION";
        /// <summary>VARIABLE_NM of the export folder.</summary>
        public const string EXPORTLOCATION = "EXPORTLOCATION";

        /// <summary>Sets a variable's VALUE (the row is added when missing).</summary>
        public int UpdateVARIABLE(string variableName, string value)
        {
            int n = execute("UPDATE " + TableName_ + " SET VALUE = @p1 WHERE VARIABLE_NM = @p0", variableName, value);
            if (n == 0)
                n = execute("INSERT INTO " + TableName_ + " (VARIABLE_NM, VALUE) VALUES (@p0, @p1)", variableName, value);
            return n;
        }
    }
}
