using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The licence page of the settings dialog: what license.json holds. It is read only; the
    /// licence is changed through the licence dialog.
    /// </summary>
    public class LicenseOptionCategory : OptionCategory
    {
        public LicenseOptionCategory()
        {
            Name_ = "License";
        }

        public string EmailAddress_ { get; set; }
        public string LicenseKey_ { get; set; }
        public string MaturityDate_ { get; set; }

        /// <summary>
        /// Reads license.json; without the file the fields stay empty.
        /// </summary>
        public override void load()
        {
            if (LicenseManager.LicenseFileExist() == false)
                return;

            var json = LicenseManager.GetJsonObject();
            EmailAddress_ = (string)json["email"];
            LicenseKey_ = (string)json["licensekey"];
            MaturityDate_ = (string)json["maturitydate"];
            RaisePropertyChanged("EmailAddress_");
            RaisePropertyChanged("LicenseKey_");
            RaisePropertyChanged("MaturityDate_");
        }

        public override Control view()
        {
            LicenseOptionCategoryView view = new LicenseOptionCategoryView();
            view.setViewModel(this);
            return view;
        }
    }
}
