/*
 * Measures how much disk space a directory's files take. The result comes back as a byte count, as
 * a number scaled to a unit, or as formatted text. The long overload does the recursive sum. The
 * double and string overloads each call it once and divide by a power of 1024 for the chosen unit.
 */
using System.Linq;
using System.IO;

namespace DorteVia
{
    public class FileSystemUtil
    {
        public enum Size
        {
            Byte,
            KB,
            MB,
            GB
        }

        public static long DirectorySize(DirectoryInfo dInfo, bool includeSubDir)
        {
            // Enumerate all the files
            long totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);

            // If Subdirectories are to be included, enumerate them and recursively call this method
            if (includeSubDir)
            {
                // Each subdirectory is summed with includeSubDir true, so the whole tree below it
                // counts, not just one extra level.
                totalSize += dInfo.EnumerateDirectories().Sum(dir => DirectorySize(dir, true));
            }
            return totalSize;
        }

        /// <summary>
        /// Each unit step divides by another 1024; for example, 3145728 bytes as MB is 3145728 /
        /// 1048576 = 3.0.
        /// </summary>
        public static double DirectorySize(DirectoryInfo dInfo, bool includeSubDir, Size sizetype)
        {
            long size = DirectorySize(dInfo, includeSubDir);
            double size_comp = 0;

            if (sizetype == Size.KB)
            {
                size_comp = size / 1024.0;
            }
            else if (sizetype == Size.MB)
            {
                size_comp = size / 1048576.0;
            }
            else if (sizetype == Size.GB)
            {
                size_comp = size / 1073741824.0;
            }
            return size_comp;
        }
        
        public static string DirectorySizeStr(DirectoryInfo dInfo, bool includeSubDir, Size sizetype)
        {
            long size = DirectorySize(dInfo, includeSubDir);
            // F2 gives two decimal places; for example, 1536 bytes as KB shows as 1.50 KB.
            string viewFormat = "F2";
            // Size.Byte matches no branch below, so it keeps this plain integer text.
            string size_comp_str = size.ToString() + " Bytes";

            if (sizetype == Size.KB)
            {
                double sizeKB = size / 1024.0;
                size_comp_str = sizeKB.ToString(viewFormat) + " KB";
            }
            else if (sizetype == Size.MB)
            {
                double sizeMB = size / 1048576.0;
                size_comp_str = sizeMB.ToString(viewFormat) + " MB";
            }
            else if (sizetype == Size.GB)
            {
                double sizeGB = size / 1073741824.0;
                size_comp_str = sizeGB.ToString(viewFormat) + " GB";
            }
            return size_comp_str;
        }
    }
}
