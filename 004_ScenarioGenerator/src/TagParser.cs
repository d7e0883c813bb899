/*
 * Pulls out the text between a #name marker and its #name_END marker, either from a stored string
 * or from one passed to the static form.
 */
using System;

namespace ScenarioGenerator
{
    public class TagParser
    {
        public string InfoStr_ { get; set; }
        public TagParser(string contents) { InfoStr_ = contents; }

        public string tag_inside(string tagName)
        {
            string result = "";

            string startTag = "#" + tagName;
            string endTag = "#" + tagName + "_END";

            int startIndex = InfoStr_.IndexOf(startTag);
            int endIndex = InfoStr_.IndexOf(endTag);

            // The content starts just past the '#' and the name. For "#Axyz#A_END" with name "A",
            // the start is 0+1+1=2 and the end marker is at 5, so the length is 3, giving "xyz".
            int length = endIndex - (startIndex + tagName.Length + 1);

            // A missing start marker yields ""; only the first occurrence of each marker is used.
            if (startIndex == -1) return "";
            result = InfoStr_.Substring(startIndex + tagName.Length + 1, length);
            return result;
        }

        static public string Tag_inside(string infoStr,string tagName)
        {
            string result = "";

            string startTag = "#" + tagName;
            string endTag = "#" + tagName + "_END";

            int startIndex = infoStr.IndexOf(startTag);
            int endIndex = infoStr.IndexOf(endTag);

            int length = endIndex - (startIndex + tagName.Length + 1);

            result = infoStr.Substring(startIndex + tagName.Length + 1, length);
            return result;
        }
    }
}
