// Stand-in for the calibration mode of the outside engine ScenarioGeneratorExe.exe: reads the
// .clb that 004's CalibrateCommand writes and writes the result JSON that CalibrationResultFile
// and the *CalibrationParameterData classes read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ScenarioGeneratorExe
{
    /// <summary>
    /// Fits the free parameters (FIX false) of the [PROCESS] block to the vols of the used
    /// [CALIBRATIONTOOL] blocks by a coordinate search, each iteration kept in the result. The
    /// model vol of an instrument with expiry T is the short-rate (or log-rate) standard deviation
    /// sqrt(Var(T) / T) from the model's variance equation, divided by the forward rate at T for
    /// the normal models and scaled by (1 - exp(-a tau)) / (a tau) for the underlying period tau
    /// (0.25 for a cap, the swap tenor for a swaption). The fitting and discount curves are
    /// market inputs and keep their values.
    /// </summary>
    public static class Calibrator
    {
        class Param
        {
            public string Name_;
            public bool Curve_;
            public string Tenor_;
            public double Init_, Value_;
            public bool Fix_, Market_;
        }

        class Tool
        {
            public int Seq_;
            public XenSection Section_;
            public double T_, Tau_, Market_, Unit_;
        }

        static readonly Dictionary<string, string> Folders_ = new Dictionary<string, string>()
        {
            { "HULLWHITE1F", "hw1f" }, { "BK1F", "bk1f" }, { "CIR1F", "cir1f" }, { "CIR1FEXT", "cir1fext" },
            { "VASICEK1F", "vasicek" }, { "EXPVASICEK1F", "expvasicek" }, { "G2EXT", "g2ext" }
        };

        /// <summary>Returns the path of the result file written.</summary>
        public static string calibrate(List<XenSection> sections, string fileName, string caliResultRoot)
        {
            XenSection head = sections.FirstOrDefault(s => s.Name_ == "") ?? new XenSection("", "");
            XenSection p = sections.FirstOrDefault(s => s.Name_ == "PROCESS");
            if (p == null)
                throw new InvalidDataException("no [PROCESS] block in the calibration file");
            string type = p.get("MODEL_TYPE", "").ToUpperInvariant();
            var pars = new List<Param>();
            foreach (string key in p.Keys_.Keys.Where(k => k.StartsWith("CALIBRATION_") && k.EndsWith("_INIT")))
            {
                string n = key.Substring(12, key.Length - 17);
                double v;
                XenSection.to_double(p.Keys_[key], out v);
                pars.Add(new Param() { Name_ = n, Init_ = v, Value_ = v, Fix_ = XenSection.to_bool(p.get("CALIBRATION_" + n + "_FIX", "FALSE")) });
            }
            var curves = new List<string>();
            foreach (string key in p.Keys_.Keys.Where(k => k.StartsWith("CALIBRATION_PARA_") && k.EndsWith("_CURVE_TENOR")))
            {
                string n = key.Substring(17, key.Length - 29), prefix = "CALIBRATION_PARA_" + n + "_CURVE_";
                curves.Add(n);
                var tenors = XenSection.to_list(p.Keys_[key]);
                var init = XenSection.to_doubles(p.get(prefix + "INITVALUE", ""));
                var fixes = XenSection.to_list(p.get(prefix + "FIXES", ""));
                bool market = n == "FITTING" || n == "DISCOUNT";
                for (int i = 0; i < tenors.Count; i++)
                    pars.Add(new Param() { Name_ = n, Curve_ = true, Tenor_ = tenors[i], Init_ = i < init.Count ? init[i] : 0.0,
                        Value_ = i < init.Count ? init[i] : 0.0, Fix_ = i < fixes.Count && XenSection.to_bool(fixes[i]), Market_ = market });
            }

            var blocks = sections.Where(s => s.Name_ == "CALIBRATIONTOOL").ToList();
            var tools = new List<Tool>();
            for (int i = 0; i < blocks.Count; i++)
            {
                XenSection b = blocks[i];
                if (!XenSection.to_bool(b.get("CALIBRATION_TOOL_USE", "TRUE"))) continue;
                bool swaption = b.get("CALIBRATION_TOOL_TYPE", "CAP").ToUpperInvariant() == "SWAPTION";
                double market;
                XenSection.to_double(b.get(swaption ? "SWAPTION_VOL_VALUE" : "CAP_VOL_VALUE", "0"), out market);
                tools.Add(new Tool() { Seq_ = i + 1, Section_ = b, Market_ = market, Unit_ = market > 1.5 ? 100.0 : 1.0,
                    T_ = Math.Max(XenSection.tenor_years(b.get(swaption ? "SWAPTION_VOL_EXPIRY" : "CAP_VOL_TENOR", "1Y")), 1.0 / 12),
                    Tau_ = swaption ? Math.Max(XenSection.tenor_years(b.get("SWAPTION_VOL_TENOR", "1Y")), 0.25) : 0.25 });
            }
            if (tools.Count == 0)
                throw new InvalidDataException("no calibration tool in use");

            Func<double> error = () => Math.Sqrt(tools.Average(t => Math.Pow((model_vol(type, p, pars, t) - t.Market_) / t.Unit_, 2)));
            var iterations = new JsonArray();
            double err = error(), step = 0.2;
            iterations.Add(iteration(0, err, type, p, pars, tools));
            for (int it = 1; it <= 40 && step > 1e-4 && err > 1e-10; it++)
            {
                bool improved = false;
                foreach (Param par in pars.Where(x => !x.Fix_ && !x.Market_))
                {
                    foreach (double sign in new[] { 1.0, -1.0 })
                    {
                        double old = par.Value_;
                        par.Value_ = par.Name_.StartsWith("CORR") ? Math.Max(-0.999, Math.Min(0.999, old + sign * step)) : old * (1.0 + sign * step);
                        double e = error();
                        if (e < err) { err = e; improved = true; break; }
                        par.Value_ = old;
                    }
                }
                if (!improved) step /= 2;
                iterations.Add(iteration(it, err, type, p, pars, tools));
            }

            var calibrated = new JsonObject();
            foreach (Param par in pars.Where(x => !x.Curve_))
                calibrated[par.Name_] = new JsonObject() { ["initialvalue"] = par.Init_, ["resultvalue"] = par.Value_, ["fixed"] = par.Fix_ };
            // A curve the .clb names without points (HW1F's and G2Ext's FITTING) is written empty:
            // the readers load every curve they name.
            foreach (string n in curves)
            {
                var g = pars.Where(x => x.Curve_ && x.Name_ == n).ToList();
                calibrated[n.ToLowerInvariant() + "_curve"] = new JsonObject() {
                    ["tenors"] = new JsonArray(g.Select(x => (JsonNode)x.Tenor_).ToArray()),
                    ["initialcurve"] = new JsonArray(g.Select(x => (JsonNode)x.Init_).ToArray()),
                    ["resultcurve"] = new JsonArray(g.Select(x => (JsonNode)x.Value_).ToArray()),
                    ["fixed"] = new JsonArray(g.Select(x => (JsonNode)x.Fix_).ToArray()) };
            }
            string id = head.get("CALIBRATION_ID", fileName);
            var root = new JsonObject() {
                ["calibration_id"] = id, ["model_type"] = type, ["model_name"] = p.get("NAME", ""),
                ["calibration_tool"] = p.get("CALIBRATION_TOOL", ""), ["calibration_date"] = head.get("CALIBRATION_DATE", ""),
                ["reference_date"] = head.get("REFERENCE_DATE", ""), ["err"] = err, ["calibrated_parameter"] = calibrated,
                ["iteration_results"] = iterations, ["calibration_tools"] = tool_results(type, p, pars, tools) };

            // A drive-letter folder written on Windows means nothing on another system.
            string folder, given = head.get("RESULT_DIR", "");
            bool usable = given != "" && (Path.DirectorySeparatorChar == '\\' || !(given.Length > 1 && given[1] == ':'));
            string dir = usable ? Program.native(given)
                : Path.Combine(caliResultRoot, "model", Folders_.TryGetValue(type, out folder) ? folder : type.ToLowerInvariant(), "mc");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, Program.file_name(id) + ".json");
            File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions() { WriteIndented = true }));
            return path;
        }

        static JsonObject iteration(int it, double err, string type, XenSection p, List<Param> pars, List<Tool> tools)
        {
            var parameter = new JsonObject();
            foreach (Param par in pars.Where(x => !x.Curve_))
                parameter[par.Name_] = par.Value_;
            foreach (var g in pars.Where(x => x.Curve_).GroupBy(x => x.Name_))
                parameter[g.Key.ToLowerInvariant() + "_curve"] = new JsonArray(g.Select(x => (JsonNode)x.Value_).ToArray());
            return new JsonObject() { ["iternum"] = it, ["err"] = err, ["parameter"] = parameter, ["calibration_tools"] = tool_results(type, p, pars, tools) };
        }

        static JsonArray tool_results(string type, XenSection p, List<Param> pars, List<Tool> tools)
        {
            var array = new JsonArray();
            foreach (Tool t in tools)
            {
                double model = model_vol(type, p, pars, t);
                array.Add(new JsonObject() { ["seq"] = t.Seq_, ["name"] = t.Section_.get("NAME", ""),
                    ["type"] = t.Section_.get("CALIBRATION_TOOL_TYPE", "CAP").ToUpperInvariant(), ["refindex"] = t.Section_.get("REF_INDEX", ""),
                    ["market_value"] = t.Market_, ["model_value"] = model, ["error"] = model - t.Market_ });
            }
            return array;
        }

        /// <summary>
        /// A parameter's value at t: its calibration curve or value, else the process's own input
        /// (NAME or PARA_NAME), else def.
        /// </summary>
        static double get(XenSection p, List<Param> pars, string name, double t, double def)
        {
            var curve = pars.Where(x => x.Curve_ && x.Name_ == name).ToList();
            if (curve.Count > 0)
                return XenSection.interpolate(curve.Select(x => XenSection.tenor_years(x.Tenor_)).ToList(), curve.Select(x => x.Value_).ToList(), t);
            Param scalar = pars.FirstOrDefault(x => !x.Curve_ && x.Name_ == name);
            return scalar != null ? scalar.Value_ : p.value_any(new[] { name, "PARA_" + name }, t, def);
        }

        /// <summary>The model vol in the market quote's unit.</summary>
        static double model_vol(string type, XenSection p, List<Param> pars, Tool tool)
        {
            bool g2 = type == "G2EXT", log = type == "BK1F" || type == "EXPVASICEK1F", cir = type.StartsWith("CIR");
            const int n = 50;
            double dt = tool.T_ / n, v1 = 0, v2 = 0, c = 0, m = get(p, pars, "R0", 0, 0.03);
            double rho = get(p, pars, "CORR", 0, 0.0);
            for (int i = 0; i < n; i++)
            {
                double t = i * dt;
                double a1 = Math.Max(get(p, pars, g2 ? "ALPHA1" : "ALPHA", t, 0.1), 1e-6), s1 = get(p, pars, g2 ? "SIGMA1" : "SIGMA", t, 0.01);
                double a2 = Math.Max(get(p, pars, "ALPHA2", t, 0.1), 1e-6), s2 = get(p, pars, "SIGMA2", t, 0.01);
                v1 += (s1 * s1 * (cir ? Math.Max(m, 0.0) : 1.0) - 2 * a1 * v1) * dt;
                if (g2)
                {
                    v2 += (s2 * s2 - 2 * a2 * v2) * dt;
                    c += (s1 * s2 - (a1 + a2) * c) * dt;
                }
                m += a1 * (get(p, pars, "LONGTERM", t, m) - m) * dt;
            }
            double a = Math.Max(get(p, pars, g2 ? "ALPHA1" : "ALPHA", tool.T_, 0.1), 1e-6);
            double sd = Math.Sqrt(Math.Max(v1 + v2 + 2 * rho * c, 0.0) / tool.T_) * (1 - Math.Exp(-a * tool.Tau_)) / (a * tool.Tau_);
            double strike;
            XenSection.to_double(tool.Section_.get("CAP_VOL_STRIKE", tool.Section_.get("SWAPTION_VOL_STRIKE", "0")), out strike);
            double fwd = p.forward("DISCOUNT", tool.T_, p.forward("FITTING", tool.T_, strike > 0 ? strike : get(p, pars, "R0", 0, 0.03)));
            return (log ? sd : sd / Math.Max(Math.Abs(fwd), 1e-4)) * tool.Unit_;
        }
    }
}
