// Part of the instrumentCashFlow.exe stand-in: reads the calculator's input texts.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace instrumentCashFlow
{
    /// <summary>
    /// The "[SECTION]" / "KEY=value;" text the callers write (marker lines such as "#INSTRUMENT" are
    /// skipped). Numbers are written with the writer's current culture and read back the same way.
    /// </summary>
    class TextBlock
    {
        public string Name_;
        public Dictionary<string, string> Values_ = new Dictionary<string, string>();

        public string text(string key)
        {
            string v;
            if (!Values_.TryGetValue(key, out v)) throw new Exception("[" + Name_ + "] has no " + key);
            return v;
        }

        public double number(string key)
        {
            return double.Parse(text(key), CultureInfo.CurrentCulture);
        }

        public DateTime date(string key)
        {
            return DateTime.ParseExact(text(key), "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static List<TextBlock> parse(string txt)
        {
            List<TextBlock> blocks = new List<TextBlock>();
            TextBlock current = null;
            foreach (string raw in txt.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    current = new TextBlock { Name_ = line.Trim('[', ']') };
                    blocks.Add(current);
                }
                else if (current != null && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    current.Values_[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd(';');
                }
            }
            return blocks;
        }

        public static TextBlock first(List<TextBlock> blocks, string name)
        {
            TextBlock b = blocks.Find(x => x.Name_ == name);
            if (b == null) throw new Exception("no [" + name + "] block");
            return b;
        }
    }
}
