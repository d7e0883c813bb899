/*
 * Maps SCENARIO_FILE_HISTORY, a log of files with their full path, type, and save and open times.
 * It reads back the most recently opened entries and deletes the entries of one file.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SCENARIO_FILE_HISTORY.</summary>
    public class clsSCENARIO_FILE_HISTORY_TB : clsTB_Base<clsSCENARIO_FILE_HISTORY_TB>
    {
        public string FILE_NM { get { return Get<string>(); } set { Set(value); } }
        public string FILE_FULLPATH { get { return Get<string>(); } set { Set(value); } }
        public string FILE_TYPE { get { return Get<string>(); } set { Set(value); } }
        public string SAVE_TIME { get { return Get<string>(); } set { Set(value); } }
        public string OPEN_TIME { get { return Get<string>(); } set { Set(value); } }

        /// <summary>The most recently opened files first, at most count rows.</summary>
        public DataTable SelectRecent(int count)
        {
            // OPEN_TIME is compared as stored text, so newest-first holds only if its format sorts
            // in time order. count fills LIMIT's @p0, so a count of 0 returns no rows.
            return query("SELECT " + select_list() + " FROM " + TableName_ + " ORDER BY OPEN_TIME DESC LIMIT @p0", count);
        }

        /// <summary>Deletes the history rows of a file.</summary>
        public int DeleteFullPath(string fullPath)
        {
            // Matches the whole path exactly, so every entry logged for that path goes at once.
            return execute("DELETE FROM " + TableName_ + " WHERE FILE_FULLPATH = @p0", fullPath);
        }
    }
}
