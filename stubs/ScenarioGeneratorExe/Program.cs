// Stand-in for the outside scenario-generation engine ScenarioGeneratorExe.exe that
// 004_ScenarioGenerator's ExecuteManager starts as "--<mode> <args>" and whose standard output
// OutputViewModel.addGenerateStatus reads line by line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ScenarioGeneratorExe
{
    /// <summary>
    /// Modes (the forms ExecuteExe writes):
    ///   --scenario_file_temp --setname="set" --scenariofilename="ID_ts.xen"
    ///   --scenario_file_temp_parallel --setname="set" --scenariofilename="ID_ts.xen" --thread_num=N
    ///   --scenario_file --scenariofilename="file.xen" [--setname="set"]
    ///   --calibrate_file_temp --calibratefilename="ID_model_ts.clb"
    ///   --calibrate_file --calibratefilename="file.clb"
    /// A bare file name is looked up in the program-path layout of XenInstallerDLL.ProgramPath
    /// (root: --programpath, else the environment variable XEN_INSTALL_ROOT, else c:\xenbin):
    /// scen_input_file\temp, scen_input_file and cali_temp. Results go to
    /// --resultpath, else scen_result\set\SCENARIO_ID\RESULT_ID; calibration results to the .clb's
    /// RESULT_DIR, else cali_result\model\model\mc. The database modes (--scenario, --calibrate)
    /// are refused.
    /// Exit code 0 on success, 1 on a failed run, 2 on arguments it cannot serve.
    /// </summary>
    public class Program
    {
        static readonly object console_ = new object();

        public static void status(string line)
        {
            lock (console_)
            {
                Console.WriteLine(line);
                Console.Out.Flush();
            }
        }

        /// <summary>The status view splits lines on single spaces, so names lose theirs.</summary>
        public static string token(string s)
        {
            return string.IsNullOrEmpty(s) ? "-" : s.Replace(' ', '_');
        }

        public static string file_name(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
                sb.Append(Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c);
            return sb.ToString();
        }

        /// <summary>Backslash paths as the callers write them, in this system's form.</summary>
        public static string native(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', '/');
        }

        public static int Main(string[] args)
        {
            string mode = args.Where(a => a.StartsWith("--") && !a.Contains("=")).Select(a => a.Substring(2)).FirstOrDefault() ?? "";
            var options = new Dictionary<string, string>();
            foreach (string a in args.Where(a => a.StartsWith("--") && a.Contains("=")))
                options[a.Substring(2, a.IndexOf('=') - 2).ToLowerInvariant()] = a.Substring(a.IndexOf('=') + 1);
            Func<string, string, string> option = (k, d) => options.ContainsKey(k) ? options[k] : d;

            string rootSetting = option("programpath", Environment.GetEnvironmentVariable("XEN_INSTALL_ROOT"));
            if (string.IsNullOrEmpty(rootSetting))
                rootSetting = @"c:\xenbin";
            string root = Path.GetFullPath(native(rootSetting));
            string rawRoot = Path.GetFullPath(rootSetting);

            status("ScenarioGeneratorExe (stand-in) mode : " + mode);
            try
            {
                switch (mode)
                {
                    case "scenario_file_temp":
                    case "scenario_file_temp_parallel":
                    case "scenario_file":
                    {
                        string[] folders = mode == "scenario_file" ? new[] { "scen_input_file", @"scen_input_file\temp" } : new[] { @"scen_input_file\temp" };
                        string file = resolve(root, rawRoot, folders, option("scenariofilename", ""));
                        var sections = XenSection.parse(File.ReadAllText(file));
                        XenSection general = sections.FirstOrDefault(s => s.Name_ == "GENERAL") ?? new XenSection("", "GENERAL");
                        string resultDir = options.ContainsKey("resultpath") ? Path.GetFullPath(native(options["resultpath"]))
                            : Path.Combine(root, "scen_result", file_name(option("setname", "default")), file_name(general.get("SCENARIO_ID", "scenario")),
                                file_name(general.get("RESULT_ID", Path.GetFileNameWithoutExtension(file))));
                        int threads = mode == "scenario_file_temp_parallel" ? Math.Max(1, int.Parse(option("thread_num", "1"))) : 1;
                        int rows = new Generator(sections).generate(resultDir, Path.GetFileNameWithoutExtension(file), mode == "scenario_file_temp_parallel" ? threads : 0);
                        status("-- result : " + rows + " files in " + resultDir);
                        return 0;
                    }
                    case "calibrate_file_temp":
                    case "calibrate_file":
                    {
                        string file = resolve(root, rawRoot, new[] { "cali_temp" }, option("calibratefilename", ""));
                        string output = Calibrator.calibrate(XenSection.parse(File.ReadAllText(file)), Path.GetFileNameWithoutExtension(file), Path.Combine(root, "cali_result"));
                        status("-- result : " + output);
                        return 0;
                    }
                    default:
                        status("-- error : mode '" + mode + "' is not served by this engine (the scenario/calibrate modes read the database)");
                        return 2;
                }
            }
            catch (Exception e)
            {
                status("-- error : " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// A rooted name is used as it is; a bare one is looked for in each folder under the root,
        /// then in the current folder, then as the caller's own "folder\name" text (what a Windows
        /// path join gives on this system).
        /// </summary>
        static string resolve(string root, string rawRoot, string[] folders, string name)
        {
            if (name == "")
                throw new ArgumentException("no input file named");
            var candidates = new List<string>();
            if (Path.IsPathRooted(native(name)))
            {
                candidates.Add(native(name));
                candidates.Add(name);
            }
            else
            {
                foreach (string folder in folders)
                    candidates.Add(Path.Combine(root, native(folder), native(name)));
                candidates.Add(Path.GetFullPath(native(name)));
                foreach (string folder in folders)
                    candidates.Add(Path.Combine(new[] { rawRoot }.Concat(folder.Split('\\')).ToArray()) + "\\" + name);
            }
            string found = candidates.FirstOrDefault(File.Exists);
            if (found == null)
                throw new FileNotFoundException("input file not found : " + string.Join(" , ", candidates));
            return found;
        }
    }
}
