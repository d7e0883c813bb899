using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// The licence decision. A licence passes only when license.json's maturity date is today or
    /// later and the licence server returns a token for the stored email and key; then
    /// ResponseResult_ is "success". Every other outcome leaves a message in ResponseResult_.
    /// </summary>
    public class LicenseViewModel : INotifyPropertyChanged, IView
    {
        public const string Success = "success";

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string responseResult_;

        public LicenseViewModel()
        {
            EmailAddress_ = "";
            LicenseKey_ = "";
            MaturityDate_ = "";
            IsLicenseKeySave_ = true;
            responseResult_ = "";
        }

        public string EmailAddress_ { get; set; }
        public string LicenseKey_ { get; set; }
        /// <summary>
        /// yyyyMMdd (or yyyy-MM-dd) as license.json holds it.
        /// </summary>
        public string MaturityDate_ { get; set; }
        public bool IsLicenseKeySave_ { get; set; }

        public string ResponseResult_
        {
            get { return responseResult_; }
            set
            {
                if (responseResult_ != value)
                {
                    responseResult_ = value;
                    RaisePropertyChanged("ResponseResult_");
                }
            }
        }

        /// <summary>
        /// Takes the saved licence from license.json and checks it. Without the file an empty one
        /// is made and the licence is not valid.
        /// </summary>
        public void check_license_from_savedfile()
        {
            try
            {
                if (LicenseManager.LicenseFileExist() == false)
                {
                    LicenseManager.MakeLicenseEmptyFile();
                    ResponseResult_ = "license is not registered";
                    return;
                }

                JObject json = LicenseManager.GetJsonObject();
                EmailAddress_ = (string)json["email"] ?? "";
                LicenseKey_ = (string)json["licensekey"] ?? "";
                MaturityDate_ = (string)json["maturitydate"] ?? "";
                IsLicenseKeySave_ = json["isLicenseKeySave"] == null ? true : (bool)json["isLicenseKeySave"];
            }
            catch (Exception e)
            {
                ResponseResult_ = "license file error : " + e.Message;
                return;
            }

            if (check_input_valid())
                check_license();
        }

        /// <summary>
        /// An email with '@' and a non-empty key are needed before the server is asked.
        /// </summary>
        public bool check_input_valid()
        {
            if (string.IsNullOrWhiteSpace(EmailAddress_) || EmailAddress_.Contains("@") == false)
            {
                ResponseResult_ = "email is not valid";
                return false;
            }
            if (string.IsNullOrWhiteSpace(LicenseKey_))
            {
                ResponseResult_ = "license key is empty";
                return false;
            }
            return true;
        }

        /// <summary>
        /// A maturity date in license.json must parse and must not be past (a key typed into the
        /// dialog has none yet); then the licence is sent to the licence server, and only a
        /// returned token makes the result "success". The token is kept in token.json.
        /// </summary>
        public void check_license()
        {
            DateTime maturity = DateTime.MaxValue;
            if (MaturityDate_ != "" && DateTime.TryParseExact(MaturityDate_, new[] { "yyyyMMdd", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out maturity) == false)
            {
                ResponseResult_ = "license maturity date is not valid";
                return;
            }
            if (maturity.Date < DateTime.Today)
            {
                ResponseResult_ = "license is expired : " + maturity.ToString("yyyy-MM-dd");
                return;
            }

            string token;
            try
            {
                LicenseManager.SetLicenseKey(EmailAddress_, LicenseKey_, MaturityDate_, IsLicenseKeySave_);
                token = LicenseManager.GetTokenFromServer();
            }
            catch (Exception e)
            {
                ResponseResult_ = "license server error : " + (e.InnerException ?? e).Message;
                return;
            }

            if (string.IsNullOrEmpty(token))
            {
                ResponseResult_ = "license is not valid";
                return;
            }

            LicenseManager.SetToken(token, DateTime.Now.ToString("yyyyMMddHHmmss"));
            ResponseResult_ = Success;
        }

        public Control view()
        {
            LicenseView view = new LicenseView();
            view.setViewModel(this);
            return view;
        }
    }
}
