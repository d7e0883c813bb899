/*
 * Runs a login screen. The constructor loads the most recent account from a local user table and
 * records the Windows user name, and view() builds the screen and passes this object to it. Login
 * either checks the configured test account locally or RSA-encrypts the password with the
 * account's modulus and exponent and posts it to the login endpoint. Registration posts the email,
 * password and Windows user ID after passing the request through License.regist_encrypte. Email
 * verification stores the modulus and exponent on User_, and login's encryption reads those
 * fields.
 */
using MahApps.Metro;
using System;
using System.Globalization;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using XenNetDLL;
using Newtonsoft.Json.Linq;
using MxWebHelper;
using System.IO.Compression;

namespace ScenarioGenerator
{
    public class LogInViewModel : IView
    {
        static readonly HttpClient client = new HttpClient();
        static readonly string url = "http://service.example/";
        static readonly string url_login = url + "api/login/";
        static readonly string url_regist = url + "api/regist/";
        static readonly string url_email_verify = url + "api/emailverify/";
        static readonly string pw_incorrect_msg = "password is not incorrect";


        public bool IsUserValid_ { set; get; }
        public bool IsPassWordStore_ { set; get; }
        public string WinUserID_ { set; get; }
        public DatabaseLayer.UserModel User_ { set; get; }
        public string ResponseResult_ { set; get; }
        public string Hash_ { set; get; }
        public LogInViewModel()
        {
            IsUserValid_ = false;
            User_ = new DatabaseLayer.UserModel();

            // User_ must already exist here because load_last_user writes its EmailAddress_.
            load_last_user();
            WinUserID_ = Environment.UserName;
        }


        private void load_last_user()
        {
            DatabaseLayer.clsSYS_USER_INFO_TB tb = new DatabaseLayer.clsSYS_USER_INFO_TB();
            // Rows are ordered by LASTTIMESTAMP descending, so the email comes from the latest
            // entry, and User_ is then reloaded by that email.
            tb.SelectOwn_Last("LASTTIMESTAMP", "DESC");
            User_.EmailAddress_ = tb.EMAIL;
            User_.select_using_email();

        }
        public Control view()
        {
            LogInView view = new LogInView();
            // The view gets this instance through read_vm, so it can read and set these
            // properties.
            view.read_vm(this);
            return view;
            
        }

        public void store_user()
        {
        }
        internal async void check_user(string pw)
        {


            // The test-account path applies only when a test email is configured and matches, and
            // it makes no network call. ResponseResult_ is set only on this path: a wrong password
            // sets pw_incorrect_msg and leaves IsUserValid_ unchanged.
            if (SystemVariable.TestAccountEmail_ != null && User_.EmailAddress_ == SystemVariable.TestAccountEmail_)
            {
                if (pw == SystemVariable.TestAccountPassword_)
                {
                    IsUserValid_ = true;
                    ResponseResult_ = "success";
                }
                else
                {
                    ResponseResult_ = pw_incorrect_msg;
                }
                return;
            }



            var httpClientHelper = new HttpClientHelper();
            var send_json = new JObject();
            send_json["request"] = "user_login";
            send_json["email"] = User_.EmailAddress_;

            // User_ is reloaded by email before Modulus_ and Exponent_ are read for encryption.
            User_.select_using_email();

            string cipher = XenNetDLL.MxRSA.RSAEncrypt(pw, User_.Modulus_, User_.Exponent_);

            send_json["cipher"] = cipher;


            // The post runs on the thread pool. Because this method is async void, callers cannot
            // await it, so Hash_ and IsUserValid_ change only after the response arrives.
            var result = await Task.Run(() => httpClientHelper.SendPost(send_json, url_login));

            Hash_ = (string)result["hash"];
            IsUserValid_ = (bool)result["login_success"];

            // The user is saved after every response, whether the login succeeded or not.
            User_.save_using_email();


        }

        internal async Task<string> regist_user(string pw, string repeat_pw)
        {
            string status;
            // If the two passwords differ, the method returns this message without contacting the
            // server.
            if (pw != repeat_pw)
            {
                status = "repeat password is not same";
            }
            else
            {
                Version version = SystemVariable.GetVersion();
                var key = WinUserID_ + "___" + User_.EmailAddress_ + "___" + pw + "___" + string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                        version.Major, version.Minor, version.Build, version.Revision);



                var httpClientHelper = new HttpClientHelper();
                var send_json = new JObject();
                send_json["request"] = "regust_user";
                send_json["email"] = User_.EmailAddress_;
                send_json["pw_plain"] = pw;
                send_json["win_id"] = WinUserID_;

                // The object that is posted is the one returned by License.regist_encrypte, not
                // the original send_json.
                send_json = License.regist_encrypte(send_json);

                var result = await Task.Run(() => httpClientHelper.SendPost(send_json, url_regist));
                status = (string)result["status"];
            }



            return status;

        }

        public async void Run(Label label)
        {
            // The label shows the "test" field of the email-verify response.
            string label_result = await LongCalc2(10);
            label.Content = label_result;

        }


        public async void Run()
        {
            await LongCalc2(10);
            return;

        }


        public async Task<string> LongCalc2(int times)
        {
            var httpClientHelper = new HttpClientHelper();
            var send_json = new JObject();
            send_json["email"] = User_.EmailAddress_;
            // SendPost2 is awaited directly, without Task.Run.
            var result = await HttpClientHelper.SendPost2(send_json, url_email_verify);

            return (string)result["test"];
        }

        internal async Task<string> email_verify()
        {
            var send_json = new JObject();
            send_json["email"] = User_.EmailAddress_;
            var result = await HttpClientHelper.SendPost2(send_json, url_email_verify);

            // These values are stored on User_, and check_user passes them to MxRSA.RSAEncrypt.
            User_.Exponent_ = (string)result["exponent"];
            User_.Modulus_ = (string)result["modulus"];
            string status = (string)result["status"];

            return status;

        }

        internal void make_cookie()
        {
            
        }
    }
}
