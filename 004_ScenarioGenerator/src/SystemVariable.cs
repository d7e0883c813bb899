using System;
using System.Reflection;

namespace ScenarioGenerator
{
    /// <summary>
    /// Program folders, service addresses and UI labels. The folders start under the install root
    /// c:\xenbin, because views and view models read them during static initialisation, before
    /// SetSystemVariableFromInstaller() runs.
    /// </summary>
    public static class SystemVariable
    {
        public static string ProgramPath_ { get; set; } = @"c:\xenbin";

        public static string LicensePath_ { get; set; } = ProgramPath_ + @"\license";
        public static string SettingsPath_ { get; set; } = ProgramPath_ + @"\settings";
        public static string UserDataPath_ { get; set; } = ProgramPath_ + @"\userdata";
        public static string ScenResultPath_ { get; set; } = ProgramPath_ + @"\scen_result";
        public static string CaliResultPath_ { get; set; } = ProgramPath_ + @"\cali_result";
        public static string CalibrateTempPath_ { get; set; } = ProgramPath_ + @"\cali_temp";
        public static string CalculationPath_ { get; set; } = ProgramPath_ + @"\calculation";
        public static string ExportPath_ { get; set; } = ProgramPath_ + @"\export";
        public static string ScenarioInputPath_ { get; set; } = ProgramPath_ + @"\scen_input_file";
        public static string ScenarioInputTempPath_ { get; set; } = ScenarioInputPath_ + @"\temp";
        public static string ScenarioInputTemplatePath_ { get; set; } = ScenarioInputPath_ + @"\template";
        public static string ScenarioInputDownload_ { get; set; } = ScenarioInputPath_ + @"\download";

        /// <summary>
        /// The set open when the program last closed; written on closing, offered by the start
        /// dialog.
        /// </summary>
        public static string LastXensFile_ { get; set; } = ScenarioInputTempPath_ + @"\last.xens";

        /// <summary>
        /// Base address of the licence and version services: the environment variable
        /// XEN_SERVICE_URL, else a server on this machine.
        /// </summary>
        public static string ServiceURL_ { get; set; } =
            Environment.GetEnvironmentVariable("XEN_SERVICE_URL") ?? "http://localhost:8765";
        public static string LicenseServerTokenURL_ { get; set; } = ServiceURL_ + "/api/license/token/";
        public static string LastVersionURL_ { get; set; } = ServiceURL_ + "/api/version/";

        /// <summary>
        /// The test account that signs in without the sign-in server: the environment variables
        /// XEN_TEST_ACCOUNT_EMAIL and XEN_TEST_ACCOUNT_PASSWORD; none when they are not set.
        /// </summary>
        public static string TestAccountEmail_ { get; set; } = Environment.GetEnvironmentVariable("XEN_TEST_ACCOUNT_EMAIL");
        public static string TestAccountPassword_ { get; set; } = Environment.GetEnvironmentVariable("XEN_TEST_ACCOUNT_PASSWORD");

        /// <summary>
        /// Process name of the generation engine (ScenarioGeneratorExe.exe), used to find and stop
        /// running generations.
        /// </summary>
        public static string EngineProcessName_ { get; set; } = "ScenarioGeneratorExe";

        /// <summary>
        /// Number of points of the analytic expectation graphs.
        /// </summary>
        public static int AnayticValueGridNum_ { get; set; } = 100;

        /// <summary>
        /// Takes the folders the installer laid out (XenInstallerDLL.ProgramPath, after its
        /// ResetProgramPath()).
        /// </summary>
        public static void SetSystemVariableFromInstaller()
        {
            ProgramPath_ = XenInstallerDLL.ProgramPath.ProgramPath_;
            LicensePath_ = XenInstallerDLL.ProgramPath.LicensePath_;
            SettingsPath_ = XenInstallerDLL.ProgramPath.SettingsPath_;
            UserDataPath_ = XenInstallerDLL.ProgramPath.UserDataPath_;
            ScenResultPath_ = XenInstallerDLL.ProgramPath.ScenResultPath_;
            CaliResultPath_ = XenInstallerDLL.ProgramPath.CaliResultPath_;
            CalibrateTempPath_ = XenInstallerDLL.ProgramPath.CalibrateTempPath_;
            CalculationPath_ = XenInstallerDLL.ProgramPath.CalculationPath_;
            ExportPath_ = XenInstallerDLL.ProgramPath.ExportPath_;
            ScenarioInputPath_ = XenInstallerDLL.ProgramPath.ScenarioInputPath_;
            ScenarioInputTempPath_ = XenInstallerDLL.ProgramPath.ScenarioInputTempPath_;
            ScenarioInputTemplatePath_ = XenInstallerDLL.ProgramPath.ScenarioInputTemplatePath_;
            ScenarioInputDownload_ = XenInstallerDLL.ProgramPath.ScenarioInputDownload_;
            LastXensFile_ = XenInstallerDLL.ProgramPath.LastXensFile_;
        }

        public static Version GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static class LabelName
        {
            public static string InitialValue_ = "Initial Value";
            public static string InitialRate_ = "Initial Rate";
            public static string MeanReverting_ = "Mean Reverting";
            public static string LongTermRate_ = "Long Term Rate";
            public static string Volatility_ = "Volatility";
            public static string FittingCurve_ = "Fitting Curve";
            public static string Correlation_ = "Correlation";
            public static string LongVariance_ = "Long Variance";
            public static string VarianceReverting_ = "Variance Reverting";
            public static string VarianceOfVariance_ = "Variance Of Variance";
            public static string RiskFreeRate_ = "Risk Free Rate";
            public static string DividendRate_ = "Dividend Rate";
            public static string Leverage_ = "Leverage";
            public static string Confidence_ = "Confidence";
        }

        public static class LabelWidth
        {
            public static double LabelWith1_ = 120;
        }
    }
}
