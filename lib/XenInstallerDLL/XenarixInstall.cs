using System;
using System.IO;

namespace XenInstallerDLL
{
    /// <summary>
    /// Lays out the program folders under the install root and marks the install with a file,
    /// which isInstalled() looks for.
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
