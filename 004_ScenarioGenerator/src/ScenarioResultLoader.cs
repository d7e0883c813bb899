/*
 * Reports whether a file exists at the given path; the static Path field is shared by all
 * instances.
 */
using System.IO;

namespace ScenarioGenerator
{
    public class ScenarioResultLoader
    {
        public static string Path = "";

        public ScenarioResultLoader()
        {
        }

        public bool exist_file(string fileName)
        {
            return File.Exists(fileName);
        }
    }
}
