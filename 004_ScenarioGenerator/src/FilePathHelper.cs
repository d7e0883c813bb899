/*
 * Shortens a backslash-separated path for display by keeping the first segment and the last four.
 */
using System;

namespace ScenarioGenerator
{
    public class FilePathHelper
    {
        public static string short_path(string path)
        {
            string[] tokens = path.Split('\\');
            string short_path = "";
            if (tokens.Length > 6)
            {
                // "C:\a\b\c\d\e\f.txt" splits into 7 tokens and becomes "C:\...\c\d\e\f.txt"; six
                // or fewer tokens return the path unchanged.
                short_path = tokens[0] + "\\...\\" + tokens[tokens.Length - 4] + "\\" + tokens[tokens.Length - 3] + "\\" + tokens[tokens.Length - 2] + "\\" + tokens[tokens.Length - 1];
            }
            else
            {
                short_path = path;
            }

            return short_path;
        }
    }
}
