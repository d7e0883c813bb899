// Stand-in for the outside scenario-generation engine (ScenarioGeneratorExe.exe): reader of the
// KEY=VALUE; text that 004_ScenarioGenerator writes (.xen scenarios and .clb calibration inputs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ScenarioGeneratorExe
{
    /// <summary>
    /// One [NAME] block of the text, with the #TAG it stands in and its KEY=VALUE; pairs. Keys
    /// written before the first [NAME] (the .clb header) go to a block with an empty name.
    /// </summary>
    public class XenSection
    {
        public string Tag_ { get; set; }
        public string Name_ { get; set; }
        public Dictionary<string, string> Keys_ { get; set; }

        public XenSection(string tag, string name)
        {
            Tag_ = tag;
            Name_ = name;
            Keys_ = new Dictionary<string, string>();
        }

        public string get(string key, string def)
        {
            string v;
            return Keys_.TryGetValue(key, out v) ? v : def;
        }

        /// <summary>
        /// "#TAG" opens a tag and "#TAG_END" closes it; "[NAME]" opens a block; every other line
        /// is split on ';' and each piece on its first '='. Both CRLF and LF line ends are read.
        /// </summary>
        public static List<XenSection> parse(string text)
        {
            var result = new List<XenSection>();
            string tag = "";
            XenSection current = null;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("#"))
                {
                    tag = line.EndsWith("_END") ? "" : line.Substring(1);
                    current = null;
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new XenSection(tag, line.Substring(1, line.Length - 2).ToUpperInvariant());
                    result.Add(current);
                    continue;
                }
                foreach (string piece in line.Split(';'))
                {
                    int eq = piece.IndexOf('=');
                    if (eq <= 0)
                        continue;
                    if (current == null)
                    {
                        current = new XenSection(tag, "");
                        result.Add(current);
                    }
                    current.Keys_[piece.Substring(0, eq).Trim()] = piece.Substring(eq + 1).Trim();
                }
            }
            return result;
        }

        /// <summary>
        /// Numbers are written with the writer's culture; the invariant form is tried first.
        /// </summary>
        public static bool to_double(string s, out double v)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v)
                || double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out v);
        }

        public static bool to_bool(string s)
        {
            return s != null && s.Trim().Equals("TRUE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>"a|b|" gives [a, b].</summary>
        public static List<string> to_list(string s)
        {
            return (s ?? "").Split('|').Select(x => x.Trim()).Where(x => x != "").ToList();
        }

        public static List<double> to_doubles(string s)
        {
            return to_list(s).Select(x => { double v; to_double(x, out v); return v; }).ToList();
        }

        /// <summary>"(1|0.3,0.3|1)" gives the rows [[1, 0.3], [0.3, 1]].</summary>
        public static List<List<double>> to_matrix(string s)
        {
            string inner = (s ?? "").Trim().TrimStart('(').TrimEnd(')');
            return inner.Split(',').Where(r => r.Trim() != "").Select(r => to_doubles(r)).ToList();
        }

        /// <summary>
        /// Tenor text in years: "3M" = 0.25, "1Y" = 1, "2W", "10D"; a bare number is in years.
        /// </summary>
        public static double tenor_years(string tenor)
        {
            string t = tenor.Trim().ToUpperInvariant();
            double n;
            if (to_double(t, out n))
                return n;
            if (t.Length < 2 || !to_double(t.Substring(0, t.Length - 1), out n))
                return 0.0;
            switch (t[t.Length - 1])
            {
                case 'D': return n / 365.0;
                case 'W': return n * 7.0 / 365.0;
                case 'M': return n / 12.0;
                default: return n;
            }
        }

        /// <summary>Linear between the points, flat outside them.</summary>
        public static double interpolate(List<double> xs, List<double> ys, double x)
        {
            int n = Math.Min(xs.Count, ys.Count);
            if (n == 0)
                return double.NaN;
            if (x <= xs[0])
                return ys[0];
            for (int i = 1; i < n; i++)
            {
                if (x <= xs[i])
                    return ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
            }
            return ys[n - 1];
        }

        /// <summary>
        /// Value of an input at time t: the scalar NAME=v, else the curve NAME_CURVE_TENOR /
        /// NAME_CURVE_VALUE, else the surface NAME_SURFACE_* at the given spot (strikes below 5 are
        /// read as moneyness spot / x0), else def.
        /// </summary>
        public double value(string name, double t, double def, double spot = double.NaN, double x0 = double.NaN)
        {
            double v;
            if (Keys_.ContainsKey(name) && to_double(Keys_[name], out v))
                return v;
            if (Keys_.ContainsKey(name + "_CURVE_TENOR") && Keys_.ContainsKey(name + "_CURVE_VALUE"))
            {
                var tenors = to_list(Keys_[name + "_CURVE_TENOR"]).Select(tenor_years).ToList();
                return interpolate(tenors, to_doubles(Keys_[name + "_CURVE_VALUE"]), t);
            }
            if (Keys_.ContainsKey(name + "_SURFACE_TENOR") && Keys_.ContainsKey(name + "_SURFACE_VALUE"))
            {
                var tenors = to_list(Keys_[name + "_SURFACE_TENOR"]).Select(tenor_years).ToList();
                var strikes = to_doubles(get(name + "_SURFACE_STRIKE", ""));
                var rows = to_matrix(Keys_[name + "_SURFACE_VALUE"]).Select(r => interpolate(tenors, r, t)).ToList();
                if (strikes.Count == 0 || double.IsNaN(spot))
                    return rows.Count > 0 ? rows.Average() : def;
                double k = strikes.Max() < 5.0 && x0 > 0 ? spot / x0 : spot;
                return interpolate(strikes, rows, k);
            }
            return def;
        }

        /// <summary>The first of the names that the block holds, or def.</summary>
        public double value_any(string[] names, double t, double def)
        {
            foreach (string name in names)
            {
                double v = value(name, t, double.NaN);
                if (!double.IsNaN(v))
                    return v;
            }
            return def;
        }

        /// <summary>
        /// Instantaneous forward rate f(0,t) of the zero curve NAME (continuous zero rates).
        /// </summary>
        public double forward(string name, double t, double def)
        {
            const double h = 1e-4;
            double z1 = value(name, t, double.NaN);
            if (double.IsNaN(z1))
                return def;
            double z2 = value(name, t + h, z1);
            return ((t + h) * z2 - t * z1) / h;
        }
    }
}
