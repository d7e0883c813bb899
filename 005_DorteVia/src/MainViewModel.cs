using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using XenInstallerDLL;

namespace DorteVia
{
    /// <summary>
    /// The repository shown and the results stored in it. A repository is laid out as the install
    /// root: results in scen_result\set\scenario\result, exports in export.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public MainViewModel()
        {
            XenResultList_ = new ObservableCollection<ScenarioInfoResult>();
        }

        public static Settings Settings_ { get; set; } = new Settings();

        /// <summary>
        /// Kept with the program's other settings (XenInstallerDLL's settings folder).
        /// </summary>
        public static string SettingFilePath_
        {
            get { return ProgramPath.SettingsPath_ + "\\dortevia_settings.xml"; }
        }

        /// <summary>
        /// The grid's items: cleared and filled again in place, so the grid follows every change.
        /// </summary>
        public ObservableCollection<ScenarioInfoResult> XenResultList_ { get; set; }

        private int resultNum_;
        public int ResultNum_
        {
            get { return resultNum_; }
            set { resultNum_ = value; RaisePropertyChanged("ResultNum_"); }
        }

        private double usingStorage_;
        /// <summary>
        /// MB, the sum of the listed results' folders.
        /// </summary>
        public double UsingStorage_
        {
            get { return usingStorage_; }
            set { usingStorage_ = value; RaisePropertyChanged("UsingStorage_"); }
        }

        /// <summary>
        /// Without a settings file the repository is the install root.
        /// </summary>
        public void load_setting()
        {
            if (File.Exists(SettingFilePath_) == false)
            {
                Settings_ = new Settings() { RepositoryPath_ = ProgramPath.ProgramPath_ };
                return;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            using (StreamReader sr = new StreamReader(SettingFilePath_))
            {
                Settings_ = (Settings)serializer.Deserialize(sr);
            }
        }

        public void save_settings()
        {
            Directory.CreateDirectory(ProgramPath.SettingsPath_);
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            using (StreamWriter sw = new StreamWriter(SettingFilePath_))
            {
                serializer.Serialize(sw, Settings_);
            }
        }

        /// <summary>
        /// Lists every result folder of the repository, each read from its RESULTINFO.TXT. A
        /// missing result folder root throws (the caller shows the error).
        /// </summary>
        public void load_localresult()
        {
            XenResultList_.Clear();
            DirectoryInfo resultRoot = new DirectoryInfo(Settings_.ScenResultPath_);
            foreach (DirectoryInfo setDir in resultRoot.GetDirectories())
            {
                foreach (DirectoryInfo scenDir in setDir.GetDirectories())
                {
                    foreach (DirectoryInfo resultDir in scenDir.GetDirectories())
                    {
                        ScenarioInfoResult result = new ScenarioInfoResult(setDir.Name, scenDir.Name, resultDir.Name);
                        result.load_from_resultinfofile();
                        XenResultList_.Add(result);
                    }
                }
            }
            re_calculation();
        }

        /// <summary>
        /// The totals of the listed results, after loading or deleting.
        /// </summary>
        public void re_calculation()
        {
            ResultNum_ = XenResultList_.Count;
            UsingStorage_ = XenResultList_.Sum(r => r.ResultSummaryInfo_.UsingStorage_);
        }

        /// <summary>
        /// What is saved is the repository chosen; the result and export folders follow from it.
        /// </summary>
        public class Settings
        {
            public string RepositoryPath_ { get; set; }

            public string ScenResultPath_
            {
                get { return RepositoryPath_ + "\\scen_result"; }
            }

            public string ExportPath_
            {
                get { return RepositoryPath_ + "\\export"; }
            }
        }
    }
}
