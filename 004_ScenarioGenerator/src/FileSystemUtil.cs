/*
 * Sums the lengths of a directory's files, optionally walking every subdirectory, and reports the
 * total either as a number scaled to KB, MB or GB or as formatted text with its unit. Both the
 * scaled and the text forms call the byte-count overload first, and every unit step is a power of
 * 1024.
 */
using System;
using System.Linq;
using System.IO;

namespace ScenarioGenerator
{
    public class FileSystemUtil
    {
        public enum Size : int 
        {
            Byte =0,
            KB = 1,
            MB = 2,
            GB =3
        } 

        /// <summary>
        /// The recursive call passes true, so a request that includes subdirectories covers every
        /// nesting level below this directory.
        /// </summary>
        public static long DirectorySize(DirectoryInfo dInfo, bool includeSubDir)
        {
            // Enumerate all the files
            long totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);

            // If Subdirectories are to be included
            if (includeSubDir)
            {
                // Enumerate all sub-directories
                totalSize += dInfo.EnumerateDirectories().Sum(dir => DirectorySize(dir, true));
            }

            return totalSize;
        }

        public static double DirectorySize(DirectoryInfo dInfo, bool includeSubDir, Size sizetype)
        {
            long bytesize = DirectorySize(dInfo, includeSubDir);
            
            // Size.Byte, or any value outside the enum, leaves the raw byte count unchanged as a
            // double.
            double res = bytesize;
            if (sizetype == Size.KB)
            {
                res = (bytesize / 1024.0);
            } else if (sizetype == Size.MB)
            {
                // 3,145,728 bytes divided by 1,048,576 gives 3.0 MB.
                res = (bytesize / (1024.0 * 1024.0));
            } else if (sizetype == Size.GB) {
                res = (bytesize / (1024.0 * 1024.0 * 1024.0));
            } else
            {
                // Nothing to do
            }

            return res;
        }

        public static string DirectorySizeStr(DirectoryInfo dInfo, bool includeSubDir, Size sizetype)
        {
            long bytesize = DirectorySize(dInfo, includeSubDir);
            // "F2" fixes two decimals in the current culture's format, so 1536 bytes in KB prints
            // "1.50 KB".
            string strFormat = "F2";

            // Size.Byte and unlisted values keep this plain integer count with no decimals.
            string res = bytesize.ToString()+" Bytes";
            if (sizetype == Size.KB)
            {
                double val= (bytesize / 1024.0);
                res =  val.ToString(strFormat)+" KB"; ;
            }
            else if (sizetype == Size.MB)
            {
                double val = (bytesize / (1024.0 * 1024.0));
                res = val.ToString(strFormat) + " MB"; ;
            }
            else if (sizetype == Size.GB)
            {
                res = (bytesize / (1024.0 * 1024.0 * 1024.0)).ToString(strFormat) + " GB";
            }
            else
            {
                // Nothing to do
            }

            return res;
        }
    }
}
