/*
 * Records that a scenario file was opened by writing a row for it to the file-history table.
 */
using System;
using System.IO;
using DatabaseLayer;

namespace ScenarioGenerator
{
    public class ScenarioSetRecentHistory
    {
        public enum _Type
        {
            Open
        }
        /// <summary>
        /// DeleteFullPath is called with the same full path before Insert. Both times use
        /// yyyyMMddHHmmss, which gives 14-digit strings that sort by time; they come from two
        /// separate DateTime.Now reads.
        /// </summary>
        public static void Recode(FileInfo fileInfo)
        {
            clsSCENARIO_FILE_HISTORY_TB tb = new clsSCENARIO_FILE_HISTORY_TB();

            tb.DeleteFullPath(fileInfo.FullName);

            tb.FILE_NM = fileInfo.Name;
            tb.FILE_FULLPATH = fileInfo.FullName;
            tb.FILE_TYPE = "XENS";
            tb.SAVE_TIME = DateTime.Now.ToString("yyyyMMddHHmmss");
            tb.OPEN_TIME = DateTime.Now.ToString("yyyyMMddHHmmss");

            tb.Insert();
        }
    }
}
