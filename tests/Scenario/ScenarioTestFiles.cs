using System;
using System.IO;
using System.Text;

namespace Tests.Scenario
{
    /// <summary>
    /// A fresh folder per test, and CRLF text files as the program writes and parses them.
    /// </summary>
    static class ScenarioTestFiles
    {
        public static string NewDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sg_tests", name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void WriteCrlf(string path, params string[] lines)
        {
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.UTF8);
        }

        /// <summary>
        /// The program joins its folders with "\"; on this system that gives one file name holding
        /// the backslashes, in the folder of the path's first part.
        /// </summary>
        public static string Joined(params string[] parts)
        {
            return string.Join("\\", parts);
        }
    }
}
