/*
 * Holds the option categories for the settings dialog and saves or loads options.json under the
 * settings path. initialize clears the list and runs load, then adds the general, license and
 * result categories in that order. save serializes this object with Json.NET. Because of the
 * JsonIgnore marks and the static owner field, only GeneralOptionCategory_ goes into the file.
 * Save and load failures are reported to the output view, not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class SettingViewModel : IView
    {
        [JsonIgnoreAttribute]
        public static System.Windows.Window OwnerWindow_;
        [JsonIgnoreAttribute]
        public List<OptionCategory> OptionCategoryList_ { get; set; }
        [JsonIgnoreAttribute]
        public string SettingJsonFilePath_ = SystemVariable.SettingsPath_ + "\\options.json";
        public GeneralOptionCategory GeneralOptionCategory_ = new GeneralOptionCategory();
        [JsonIgnoreAttribute]
        public LicenseOptionCategory LicenseOptionCategory_ = new LicenseOptionCategory();
        [JsonIgnoreAttribute]
        public ResultOptionCategory ResultOptionCategory_;
        public SettingViewModel()
        {
            OptionCategoryList_ = new List<OptionCategory>();
        }
        public void initialize()
        {
            OptionCategoryList_.Clear();
            // load runs before the list is filled, so the list gets the GeneralOptionCategory_
            // that load may have replaced from the file.
            load();
            OptionCategoryList_.Add(GeneralOptionCategory_);
            OptionCategoryList_.Add(LicenseOptionCategory_);
            // Built here, after the dialog has set OwnerWindow_, which its constructor takes.
            ResultOptionCategory_ = new ResultOptionCategory();
            OptionCategoryList_.Add(ResultOptionCategory_);
        }

        public System.Windows.Controls.Control view()
        {
            SettingView view = new SettingView();
            view.setViewModel(this);

            return view;
        }

        public void save()
        {
            try
            {
                
                string json = JsonConvert.SerializeObject(this);
                System.IO.File.WriteAllText(SettingJsonFilePath_, json);
            }
            catch(Exception e)
            {
                // Save failures become warnings that carry the exception message.
                MainWindow.OutputViewModel_.addWarning("setting file save fail : " + e.Message);
            }
        }
       
        public void load()
        {
            // 라이센스 파일을 읽기 위해.
            LicenseOptionCategory_.load();


            try
            {
                // A missing file is not an error; the default categories stay in place.
                if (File.Exists(SettingJsonFilePath_))
                {
                    string jsonText = File.ReadAllText(SettingJsonFilePath_);
                    JObject o = JObject.Parse(jsonText);



                    // Deserializing builds a separate SettingViewModel, and only its
                    // GeneralOptionCategory_ is copied over. On any exception the existing
                    // category is kept and only a fixed message is logged.
                    SettingViewModel vm = JsonConvert.DeserializeObject<SettingViewModel>(jsonText);
                    GeneralOptionCategory_ = vm.GeneralOptionCategory_;
                }
            }
            catch(Exception )
            {
                MainWindow.OutputViewModel_.addOutput("options.json file load error.");
            }
 
        }
    }
}
