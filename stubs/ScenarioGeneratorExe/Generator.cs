// Stand-in for the outside scenario-generation engine (ScenarioGeneratorExe.exe): simulates each
// [PROCESS] of a .xen for the base run and each shock, and writes RESULTINFO.TXT and one binary
// file (SCENARIO_NUM records of T_COUNT doubles) per process, shock and calculation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ScenarioGeneratorExe
{
    /// <summary>
    /// Seeded Monte Carlo on the grid t_i = i / N_PERYEAR, i = 0 .. MAXYEAR * N_PERYEAR (the grid
    /// 007 rebuilds from T_COUNT and STEP_PER_YEAR). Equity/FX models: log-Euler GBM with CEV or
    /// local-vol scaling, Heston with full truncation. Rate models: exact OU steps (Vasicek, HW1F,
    /// G2Ext, BK1F and ExpVasicek in logs), full-truncation Euler for CIR. Normals come from
    /// System.Random(RND_SEED) after RND_SKIP draws (Sobol is not reproduced), standardised per
    /// step when MOMENTMATCH is set, correlated by CORR_MATRIX and the models' own RHO/CORR.
    /// </summary>
    public class Generator
    {
        public static readonly string[] Columns_ = { "REF_DT", "RESULT_ID", "RESULT_NM", "SCENARIO_ID", "SHOCK_NAME", "SHOCK_SEQ",
            "REF_INDEX_CD", "MODEL_TYPE", "CALCULATION", "ORIGIN_CURRENCY", "TARGET_CURRENCY", "OUTPUT", "CALC_TYPE", "SCENARIO_NUM",
            "T_COUNT", "STEP_PER_YEAR", "GEN_START_TIME", "GEN_END_TIME", "GEN_TYPE", "STATUS_MESSAGE", "STATUS", "DESCRIPTION", "FILEPATH" };

        class Run
        {
            public int Seq_;
            public string Name_;
            public Func<XenSection, XenSection> Shock_;
        }

        XenSection general_;
        List<XenSection> processes_, sections_;
        int scenNum_, nPerYear_, tCount_;
        double dt_;
        double[] times_;
        int[] offsets_;
        double[][][] z_;   // [scenario][step][factor], correlated

        public Generator(List<XenSection> sections)
        {
            sections_ = sections;
            general_ = sections.FirstOrDefault(s => s.Name_ == "GENERAL") ?? new XenSection("", "GENERAL");
            processes_ = sections.Where(s => s.Name_ == "PROCESS").ToList();
            scenNum_ = (int)general_.value("SCENARIO_NUM", 0, 100);
            nPerYear_ = Math.Max(1, (int)general_.value("N_PERYEAR", 0, 12));
            tCount_ = (int)general_.value("MAXYEAR", 0, 10) * nPerYear_ + 1;
            dt_ = 1.0 / nPerYear_;
            times_ = Enumerable.Range(0, tCount_).Select(i => i * dt_).ToArray();
        }

        static int factors(string type)
        {
            return type == "G2EXT" || type == "HESTON" || type == "CRYPTOCURRENCY" ? 2 : 1;
        }

        /// <summary>Writes the results into resultDir and returns the number of rows written.</summary>
        public int generate(string resultDir, string resultName, int threadNum)
        {
            Directory.CreateDirectory(resultDir);
            draw_normals();
            List<Run> runs = build_runs();
            var rows = new List<Tuple<int, int, string>>();
            string genType = threadNum.ToString();
            var options = new ParallelOptions() { MaxDegreeOfParallelism = Math.Max(1, threadNum) };
            Parallel.For(0, runs.Count, options, r =>
            {
                Run run = runs[r];
                int no = r + 1;
                Program.status("-- " + no + " shockName " + Program.token(run.Name_));
                for (int p = 0; p < processes_.Count; p++)
                {
                    string start = DateTime.Now.ToString("yyyyMMddHHmmss");
                    foreach (string line in simulate_process(run, p, resultDir, resultName, start, genType))
                        lock (rows) rows.Add(Tuple.Create(r, p, line));
                    Program.status(no + "> " + Program.token(processes_[p].get("NAME", "P" + p)) + " " + Program.token(run.Name_) + " "
                        + (100 * (p + 1) / processes_.Count));
                }
                Program.status("-- " + no + " outputs " + Program.token(resultDir));
            });
            var lines = new List<string>() { string.Join("|", Columns_) };
            lines.AddRange(rows.OrderBy(x => x.Item1).ThenBy(x => x.Item2).Select(x => x.Item3));
            File.WriteAllText(Path.Combine(resultDir, "RESULTINFO.TXT"), string.Join("\r\n", lines) + "\r\n");
            return lines.Count - 1;
        }

        void draw_normals()
        {
            offsets_ = new int[processes_.Count];
            int nf = 0;
            for (int p = 0; p < processes_.Count; p++)
            {
                offsets_[p] = nf;
                nf += factors(processes_[p].get("MODEL_TYPE", "").ToUpperInvariant());
            }
            var rnd = new Random((int)general_.value("RND_SEED", 0, 100));
            for (int k = (int)general_.value("RND_SKIP", 0, 0); k > 0; k--)
                rnd.NextDouble();
            z_ = new double[scenNum_][][];
            for (int s = 0; s < scenNum_; s++)
            {
                z_[s] = new double[tCount_][];
                for (int i = 1; i < tCount_; i++)
                {
                    z_[s][i] = new double[nf];
                    for (int f = 0; f < nf; f++)
                        z_[s][i][f] = Math.Sqrt(-2.0 * Math.Log(1.0 - rnd.NextDouble())) * Math.Cos(2.0 * Math.PI * rnd.NextDouble());
                }
            }
            if (XenSection.to_bool(general_.get("MOMENTMATCH", "FALSE")) && scenNum_ > 1)
            {
                for (int i = 1; i < tCount_; i++)
                    for (int f = 0; f < nf; f++)
                    {
                        double mean = 0, sq = 0;
                        for (int s = 0; s < scenNum_; s++) mean += z_[s][i][f] / scenNum_;
                        for (int s = 0; s < scenNum_; s++) sq += (z_[s][i][f] - mean) * (z_[s][i][f] - mean) / (scenNum_ - 1);
                        double sd = Math.Sqrt(sq);
                        for (int s = 0; s < scenNum_; s++) z_[s][i][f] = sd > 0 ? (z_[s][i][f] - mean) / sd : 0.0;
                    }
            }
            double[,] l = cholesky(correlation(nf));
            for (int s = 0; s < scenNum_; s++)
                for (int i = 1; i < tCount_; i++)
                {
                    double[] w = z_[s][i], c = new double[nf];
                    for (int a = 0; a < nf; a++)
                        for (int b = 0; b <= a; b++)
                            c[a] += l[a, b] * w[b];
                    z_[s][i] = c;
                }
        }

        /// <summary>
        /// CORR_MATRIX when it has one row per factor, else the identity; the two factors of a
        /// G2Ext, Heston or crypto process take that process's own CORR or RHO.
        /// </summary>
        double[,] correlation(int nf)
        {
            var m = new double[nf, nf];
            for (int a = 0; a < nf; a++) m[a, a] = 1.0;
            XenSection corr = sections_.FirstOrDefault(s => s.Name_ == "CORRELATION");
            var rows = XenSection.to_matrix(corr == null ? "" : corr.get("CORR_MATRIX", ""));
            if (rows.Count == nf && rows.All(r => r.Count == nf))
                for (int a = 0; a < nf; a++)
                    for (int b = 0; b < nf; b++) m[a, b] = rows[a][b];
            for (int p = 0; p < processes_.Count; p++)
            {
                if (factors(processes_[p].get("MODEL_TYPE", "").ToUpperInvariant()) < 2) continue;
                int o = offsets_[p];
                m[o, o + 1] = m[o + 1, o] = processes_[p].value_any(new[] { "CORR", "RHO" }, 0, m[o, o + 1]);
            }
            return m;
        }

        /// <summary>Lower factor; a matrix that is not positive definite gives the identity.</summary>
        static double[,] cholesky(double[,] m)
        {
            int n = m.GetLength(0);
            var l = new double[n, n];
            for (int a = 0; a < n; a++)
                for (int b = 0; b <= a; b++)
                {
                    double sum = m[a, b];
                    for (int k = 0; k < b; k++) sum -= l[a, k] * l[b, k];
                    if (a == b)
                    {
                        if (sum <= 0)
                        {
                            var id = new double[n, n];
                            for (int k = 0; k < n; k++) id[k, k] = 1.0;
                            return id;
                        }
                        l[a, a] = Math.Sqrt(sum);
                    }
                    else l[a, b] = sum / l[b, b];
                }
            return l;
        }

        /// <summary>
        /// BASE, then each [VARIABLESHOCK], then each [PROCESSSHOCK], numbered as the progress
        /// lines count them (1 = BASE).
        /// </summary>
        List<Run> build_runs()
        {
            var runs = new List<Run>() { new Run() { Seq_ = 0, Name_ = "BASE", Shock_ = p => p } };
            foreach (XenSection vs in sections_.Where(s => s.Name_ == "VARIABLESHOCK"))
            {
                XenSection shock = vs;
                runs.Add(new Run() { Seq_ = runs.Count, Name_ = vs.get("NAME", "SHOCK" + runs.Count), Shock_ = p => variable_shock(shock, p) });
            }
            foreach (XenSection ps in sections_.Where(s => s.Name_ == "PROCESSSHOCK"))
            {
                XenSection shock = ps;
                runs.Add(new Run() { Seq_ = runs.Count, Name_ = ps.get("NAME", "SHOCK" + runs.Count), Shock_ = p => process_shock(shock, p) });
            }
            return runs;
        }

        static XenSection copy(XenSection p)
        {
            var c = new XenSection(p.Tag_, p.Name_);
            foreach (var kv in p.Keys_) c.Keys_[kv.Key] = kv.Value;
            return c;
        }

        static string apply(string text, Func<double, double> op)
        {
            double v;
            if (text.Contains("|"))
                return string.Join("", XenSection.to_doubles(text).Select(x => op(x).ToString("R", CultureInfo.InvariantCulture) + "|"));
            return XenSection.to_double(text, out v) ? op(v).ToString("R", CultureInfo.InvariantCulture) : text;
        }

        /// <summary>
        /// SHOCK_VAR:type:variable:shock:USING=multiple shifts every input that refers to the
        /// variable (X_REF / X_CURVE_REF with *_REF_USING=TRUE) by the variable's
        /// SHOCK_DEF:shock:ADD|MULTIPLE|USERVALUE=d, taken multiple times.
        /// </summary>
        XenSection variable_shock(XenSection shock, XenSection process)
        {
            XenSection p = copy(process);
            foreach (var kv in shock.Keys_.Where(k => k.Key.StartsWith("SHOCK_VAR:")))
            {
                string[] parts = kv.Key.Split(':');
                double m, d;
                if (parts.Length != 5 || !XenSection.to_bool(parts[4]) || !XenSection.to_double(kv.Value, out m)) continue;
                XenSection variable = sections_.FirstOrDefault(s => s.Name_ == "VARIABLE" && s.get("NAME", "") == parts[2]);
                if (variable == null) continue;
                var def = variable.Keys_.FirstOrDefault(k => k.Key.StartsWith("SHOCK_DEF:")
                    && k.Key.Split(':').Length == 3 && k.Key.Split(':')[1].Equals(parts[3], StringComparison.OrdinalIgnoreCase));
                if (def.Key == null || !XenSection.to_double(def.Value, out d)) continue;
                string calc = def.Key.Split(':')[2].ToUpperInvariant();
                Func<double, double> op = calc == "ADD" ? (Func<double, double>)(v => v + m * d)
                    : calc == "MULTIPLE" ? (Func<double, double>)(v => v * (1.0 + m * (d - 1.0))) : (v => d);
                foreach (string key in p.Keys_.Keys.Where(k => k.EndsWith("_REF") && p.Keys_[k] == parts[2]
                    && XenSection.to_bool(p.get(k + "_USING", "FALSE"))).ToList())
                {
                    string input = key.Substring(0, key.Length - 4);
                    string target = input.EndsWith("_CURVE") ? input + "_VALUE" : input;
                    if (p.Keys_.ContainsKey(target)) p.Keys_[target] = apply(p.Keys_[target], op);
                }
            }
            return p;
        }

        static readonly string[] UnderlyingKeys_ = { "X0", "R0", "FITTING_CURVE_VALUE" };
        static readonly string[] VolKeys_ = { "SIGMA", "SIGMA_CURVE_VALUE", "PARA_SIGMA", "PARA_SIGMA1", "PARA_SIGMA2", "SIGMA_X", "VOLOFVOL" };

        /// <summary>
        /// SHOCK_REF:process=names: a name with VOL moves the volatility inputs by one vol point,
        /// any other the underlying (X0 by 1%, R0 and the fitting curve by 1bp); DOWN moves down.
        /// </summary>
        static XenSection process_shock(XenSection shock, XenSection process)
        {
            XenSection p = copy(process);
            string names;
            if (!shock.Keys_.TryGetValue("SHOCK_REF:" + process.get("NAME", ""), out names)) return p;
            foreach (string name in XenSection.to_list(names.Replace(',', '|')).Select(n => n.ToUpperInvariant()))
            {
                double sign = name.Contains("DOWN") ? -1.0 : 1.0;
                bool vol = name.Contains("VOL");
                foreach (string key in (vol ? VolKeys_ : UnderlyingKeys_).Where(k => p.Keys_.ContainsKey(k)))
                    p.Keys_[key] = apply(p.Keys_[key], v => vol ? v + sign * 0.01 : key == "X0" ? v * (1.0 + sign * 0.01) : v + sign * 0.0001);
            }
            return p;
        }

        /// <summary>
        /// Paths of one process for one run, then one file per written output: the plain path
        /// (CALCULATION empty), VALUE, RANDOMZ* (the process's normals) and
        /// UNCONDITIONALEXPECTATION (the analytic mean in every record). Other calculations are
        /// instrument valuations this stand-in does not price; they are reported and skipped.
        /// </summary>
        IEnumerable<string> simulate_process(Run run, int index, string resultDir, string resultName, string start, string genType)
        {
            XenSection p = run.Shock_(processes_[index]);
            string type = p.get("MODEL_TYPE", "").ToUpperInvariant();
            string name = p.get("NAME", "P" + index);
            var paths = new double[scenNum_][];
            var mean = new double[tCount_];
            if (!simulate(p, type, offsets_[index], paths, mean))
            {
                Program.status("-- warning : model type " + type + " of " + name + " is not simulated by this engine");
                yield break;
            }
            var outputs = new List<Tuple<string, string, double[][]>>() { Tuple.Create("", "VALUE", paths) };
            foreach (string calc in XenSection.to_list(p.get("CALCULATION", "")).Select(c => c.ToUpperInvariant()))
            {
                if (calc == "VALUE")
                    outputs.Add(Tuple.Create(calc, "VALUE", paths));
                else if (calc.StartsWith("RANDOMZ"))
                {
                    int k, f = int.TryParse(calc.Substring(7), out k) && k >= 1 && k <= factors(type) ? k - 1 : 0;
                    outputs.Add(Tuple.Create(calc, "RANDOM", paths.Select((x, s) => Enumerable.Range(0, tCount_)
                        .Select(i => i == 0 ? 0.0 : z_[s][i][offsets_[index] + f]).ToArray()).ToArray()));
                }
                else if (calc == "UNCONDITIONALEXPECTATION")
                    outputs.Add(Tuple.Create(calc, "ANALYTIC", paths.Select(x => mean).ToArray()));
                else
                    Program.status("-- warning : calculation " + calc + " of " + name + " is not computed by this engine");
            }
            bool fx = type == "GARMANKOHLHAGEN";
            string baseCur = general_.get("BASE_CURRENCY", "");
            foreach (var o in outputs)
            {
                string file = Path.Combine(resultDir, Program.file_name(run.Name_ + "_" + name + (o.Item1 == "" ? "" : "_" + o.Item1)) + ".bin");
                using (var w = new BinaryWriter(File.Create(file)))
                    foreach (double[] record in o.Item3)
                        foreach (double v in record) w.Write(v);
                yield return string.Join("|", new[] { general_.get("REFERENCE_DATE", ""), general_.get("RESULT_ID", ""), resultName,
                    general_.get("SCENARIO_ID", ""), run.Name_, run.Seq_.ToString(), name, type, o.Item1,
                    fx ? p.get("FOREIGN_CURRENCY", baseCur) : baseCur, fx ? p.get("DOMESTIC_CURRENCY", baseCur) : baseCur,
                    "BINARY", o.Item2, scenNum_.ToString(), tCount_.ToString(), nPerYear_.ToString(), start,
                    DateTime.Now.ToString("yyyyMMddHHmmss"), genType, "OK", "COMPLETE", p.get("MODEL_TYPE", ""), Path.GetFullPath(file) });
            }
        }

        /// <summary>One OU step's standard deviation for mean reversion a over dt.</summary>
        static double ou_sd(double a, double s, double dt)
        {
            return a > 1e-8 ? s * Math.Sqrt((1.0 - Math.Exp(-2.0 * a * dt)) / (2.0 * a)) : s * Math.Sqrt(dt);
        }

        bool simulate(XenSection p, string type, int o, double[][] paths, double[] mean)
        {
            Func<string, double, double[]> grid = (n, d) => times_.Select(t => p.value(n, t, d)).ToArray();
            double[] f = times_.Select(t => p.forward("FITTING", t, p.value("R0", 0, 0.0))).ToArray();
            switch (type)
            {
                case "GBM": case "GBM_CONST": case "GBM_LOCALVOL": case "CEV": case "CEV_CONST": case "CEV_LOCALVOL":
                case "HYBRIDGBM": case "GARMANKOHLHAGEN": case "CRYPTOCURRENCY": case "HESTON":
                {
                    double x0 = p.value("X0", 0, 1.0), lev = p.value("LEVERAGE", 0, 1.0);
                    double[] r = times_.Select(t => p.value_any(new[] { "RF", "DOMESTIC_RF", "RF_X" }, t, 0.0)).ToArray();
                    double[] q = times_.Select(t => p.value_any(new[] { "DIVIDEND", "FOREIGN_RF" }, t, 0.0)).ToArray();
                    double[] sig = times_.Select(t => p.value_any(new[] { "SIGMA", "SIGMA_X" }, t, 0.2)).ToArray();
                    bool surface = p.Keys_.ContainsKey("SIGMA_SURFACE_VALUE");
                    double v0 = p.value("V0", 0, 0.04), kapa = p.value("KAPA", 0, 1.0), theta = p.value("LONG_VARIANCE", 0, 0.04), xi = p.value("VOLOFVOL", 0, 0.3);
                    mean[0] = x0;
                    for (int i = 1; i < tCount_; i++) mean[i] = mean[i - 1] * Math.Exp((r[i - 1] - q[i - 1]) * dt_);
                    for (int s = 0; s < scenNum_; s++)
                    {
                        double x = x0, v = v0;
                        paths[s] = new double[tCount_];
                        paths[s][0] = x;
                        for (int i = 1; i < tCount_; i++)
                        {
                            double vol = type == "HESTON" ? Math.Sqrt(Math.Max(v, 0.0))
                                : (surface ? p.value("SIGMA", times_[i - 1], 0.2, x, x0) : sig[i - 1]) * Math.Pow(x / x0, lev - 1.0);
                            x *= Math.Exp((r[i - 1] - q[i - 1] - 0.5 * vol * vol) * dt_ + vol * Math.Sqrt(dt_) * z_[s][i][o]);
                            if (type == "HESTON")
                                v += kapa * (theta - Math.Max(v, 0.0)) * dt_ + xi * Math.Sqrt(Math.Max(v, 0.0) * dt_) * z_[s][i][o + 1];
                            paths[s][i] = x;
                        }
                    }
                    return true;
                }
                case "VASICEK1F": case "EXPVASICEK1F": case "CIR1F": case "CIR1FEXT":
                {
                    double r0 = p.value("R0", 0, 0.03), a = p.value("PARA_ALPHA", 0, 0.1), th = p.value("PARA_LONGTERM", 0, 0.03), sg = p.value("PARA_SIGMA", 0, 0.01);
                    bool log = type == "EXPVASICEK1F", cir = type.StartsWith("CIR");
                    double x0 = log ? Math.Log(Math.Max(r0, 1e-6)) : r0, m = log ? Math.Log(Math.Max(th, 1e-6)) : th;
                    for (int i = 0; i < tCount_; i++)
                    {
                        double e = Math.Exp(-a * times_[i]), mx = m + (x0 - m) * e, sd = ou_sd(a, sg, times_[i]);
                        mean[i] = type == "CIR1FEXT" && p.Keys_.ContainsKey("FITTING_CURVE_VALUE") ? f[i] : log ? Math.Exp(mx + 0.5 * sd * sd) : mx;
                    }
                    for (int s = 0; s < scenNum_; s++)
                    {
                        double x = x0;
                        paths[s] = new double[tCount_];
                        for (int i = 0; i < tCount_; i++)
                        {
                            if (i > 0)
                                x = cir ? x + a * (th - Math.Max(x, 0.0)) * dt_ + sg * Math.Sqrt(Math.Max(x, 0.0) * dt_) * z_[s][i][o]
                                        : m + (x - m) * Math.Exp(-a * dt_) + ou_sd(a, sg, dt_) * z_[s][i][o];
                            double shift = type == "CIR1FEXT" && p.Keys_.ContainsKey("FITTING_CURVE_VALUE")
                                ? f[i] - (th + (r0 - th) * Math.Exp(-a * times_[i])) : 0.0;
                            paths[s][i] = log ? Math.Exp(x) : (cir ? Math.Max(x, 0.0) : x) + shift;
                        }
                    }
                    return true;
                }
                case "HULLWHITE1F": case "BK1F": case "G2EXT":
                {
                    bool g2 = type == "G2EXT", bk = type == "BK1F";
                    double[] a1 = g2 ? grid("PARA_ALPHA1", 0.1) : grid("ALPHA", 0.1), s1 = g2 ? grid("PARA_SIGMA1", 0.01) : grid("SIGMA", 0.01);
                    double[] a2 = grid("PARA_ALPHA2", 0.1), s2 = grid("PARA_SIGMA2", 0.01);
                    var var1 = new double[tCount_];
                    for (int i = 1; i < tCount_; i++)
                        var1[i] = var1[i - 1] * Math.Exp(-2.0 * a1[i - 1] * dt_) + Math.Pow(ou_sd(a1[i - 1], s1[i - 1], dt_), 2);
                    for (int i = 0; i < tCount_; i++)
                    {
                        double a = Math.Max(a1[i], 1e-8);
                        mean[i] = f[i] + (type == "HULLWHITE1F" ? s1[i] * s1[i] / (2 * a * a) * Math.Pow(1 - Math.Exp(-a * times_[i]), 2) : 0.0);
                    }
                    for (int s = 0; s < scenNum_; s++)
                    {
                        double x = 0, y = 0;
                        paths[s] = new double[tCount_];
                        for (int i = 0; i < tCount_; i++)
                        {
                            if (i > 0)
                            {
                                x = x * Math.Exp(-a1[i - 1] * dt_) + ou_sd(a1[i - 1], s1[i - 1], dt_) * z_[s][i][o];
                                if (g2) y = y * Math.Exp(-a2[i - 1] * dt_) + ou_sd(a2[i - 1], s2[i - 1], dt_) * z_[s][i][o + 1];
                            }
                            paths[s][i] = bk ? f[i] * Math.Exp(x - 0.5 * var1[i]) : x + y + mean[i];
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
