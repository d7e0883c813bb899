using System;
using System.IO;

namespace XenInstallerDLL
{
    /// <summary>
    /// The program's folders, all under the install root. The root is a setting: the environment
    /// variable XEN_INSTALL_ROOT, else the folder the installer was given (c:\xenbin by default).
    /// ResetProgramPath() must run before the paths are read; it makes them absolute.
    /// </summary>
    public class ProgramPath
    {
        public const string DefaultRoot_ = @"c:\xenbin";
        public const string RootSettingName_ = "XEN_INSTALL_ROOT";

        private static string root_ = DefaultRoot_;

        /// <summary>
        /// The setting wins over the folder given by the caller.
        /// </summary>
        public static string Root_
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable(RootSettingName_);
                return string.IsNullOrEmpty(setting) ? root_ : setting;
            }
            set { root_ = value; }
        }

        public static string ProgramPath_ { get; set; }
        public static string LicensePath_ { get; set; }
        public static string SettingsPath_ { get; set; }
        public static string ScenResultPath_ { get; set; }
        public static string ExportPath_ { get; set; }
        public static string ScenarioInputPath_ { get; set; }
        public static string ScenarioInputTempPath_ { get; set; }
        public static string ScenarioInputTemplatePath_ { get; set; }
        public static string ScenarioInputDownload_ { get; set; }
        public static string UserDataPath_ { get; set; }
        public static string CalculationPath_ { get; set; }
        public static string CaliResultPath_ { get; set; }
        public static string CalibrateTempPath_ { get; set; }
        public static string LastXensFile_ { get; set; }

        public static void ResetProgramPath()
        {
            ProgramPath_ = Path.GetFullPath(Root_);
            LicensePath_ = Path.Combine(ProgramPath_, "license");
            SettingsPath_ = Path.Combine(ProgramPath_, "settings");
            ScenResultPath_ = Path.Combine(ProgramPath_, "scen_result");
            ExportPath_ = Path.Combine(ProgramPath_, "export");
            ScenarioInputPath_ = Path.Combine(ProgramPath_, "scen_input_file");
            ScenarioInputTempPath_ = Path.Combine(ScenarioInputPath_, "temp");
            ScenarioInputTemplatePath_ = Path.Combine(ScenarioInputPath_, "template");
            ScenarioInputDownload_ = Path.Combine(ScenarioInputPath_, "download");
            UserDataPath_ = Path.Combine(ProgramPath_, "userdata");
            CalculationPath_ = Path.Combine(ProgramPath_, "calculation");
            CaliResultPath_ = Path.Combine(ProgramPath_, "cali_result");
            CalibrateTempPath_ = Path.Combine(ProgramPath_, "cali_temp");
            LastXensFile_ = Path.Combine(ScenarioInputTempPath_, "last.xens");
        }

        /// <summary>
        /// Every folder above, in the order install() creates them.
        /// </summary>
        internal static string[] Folders()
        {
            return new string[] { ProgramPath_, LicensePath_, SettingsPath_, ScenResultPath_, ExportPath_,
                ScenarioInputPath_, ScenarioInputTempPath_, ScenarioInputTemplatePath_, ScenarioInputDownload_,
                UserDataPath_, CalculationPath_, CaliResultPath_, CalibrateTempPath_ };
        }
    }
}
