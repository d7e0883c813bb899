using System;
using System.IO;

namespace XenInstallerDLL
{
    /// <summary>
    /// Lays out the program folders under the install root, puts the files the program ships for
    /// them (the new-scenario template, in scen_input_file\template beside the program) into
    /// place, and marks the install with a file, which isInstalled() looks for.
    /// </summary>
    public class XenarixInstall
    {
        public const string InstallMarkFileName_ = "xenarix.install";

        public XenarixInstall(string root)
        {
            ProgramPath.Root_ = root;
        }

        internal static string InstallMarkFile()
        {
            return Path.Combine(ProgramPath.Root_, InstallMarkFileName_);
        }

        public static bool isInstalled()
        {
            return File.Exists(InstallMarkFile());
        }

        public void install()
        {
            ProgramPath.ResetProgramPath();
            foreach (string folder in ProgramPath.Folders())
            {
                Directory.CreateDirectory(folder);
            }
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scen_input_file", "template");
            if (Directory.Exists(shipped))
            {
                foreach (string file in Directory.GetFiles(shipped))
                {
                    string target = Path.Combine(ProgramPath.ScenarioInputTemplatePath_, Path.GetFileName(file));
                    if (!File.Exists(target))
                        File.Copy(file, target);
                }
            }
            if (!isInstalled())
            {
                File.WriteAllText(InstallMarkFile(), "installed " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
            }
        }

        public void db_connect()
        {
            DatabaseLayer.DataBaseConnection.Connect();
        }
    }
}
