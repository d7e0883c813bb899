/*
 * Stores license data as JSON in license.json and a token in token.json, both under
 * SystemVariable.LicensePath_. SetLicenseKey and SetToken write a whole new object, so any field
 * they don't set is lost. ChangeLicenseKey and the getters read the file through GetJsonObject, so
 * license.json must already exist, which LicenseFileExist can check. GetTokenFromServer sends the
 * stored license object to the token URL and waits for the reply.
 */
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Controls;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using MxWebHelper;

using System.IO;



namespace ScenarioGenerator
{
    public class LicenseManager
    {
        public static void usage()
        {
        }
        #region local

        public static void SetLicenseKey(string email, string licensekey,
            string maturitydate, bool isLicenseKeySave)
        {
            // A fresh object replaces the whole file, so fields already stored are not merged in.
            JObject wObj =  new JObject();
            wObj["email"] = email;
            wObj["licensekey"] = licensekey;
            wObj["maturitydate"] = maturitydate;
            wObj["isLicenseKeySave"] = isLicenseKeySave;

            File.WriteAllText(SystemVariable.LicensePath_ + @"\license.json",
                wObj.ToString());
        }

        public static void ChangeLicenseKey(string licensekey)
        {
            // Reading, editing and rewriting keeps the email, maturity date and save flag as they
            // are; only the key changes.
            JObject wObj = GetJsonObject();
            wObj["licensekey"] = licensekey;
            File.WriteAllText(SystemVariable.LicensePath_ + @"\license.json",
                wObj.ToString());
        }

        public static JObject GetJsonObject()
        {
            string jsonpath_ = SystemVariable.LicensePath_ + @"\license.json";
            // File.ReadAllText throws when license.json is missing, and JObject.Parse throws on
            // text that is not valid JSON.
            string jsonRead_ = File.ReadAllText(jsonpath_);
            JObject wObj = JObject.Parse(jsonRead_);
            return wObj;
        }

        public static bool LicenseFileExist()
        {
            return File.Exists(SystemVariable.LicensePath_ + @"\license.json");
        }

        public static void MakeLicenseEmptyFile()
        {
            // This writes empty strings with the save flag set to true, giving a file that
            // GetJsonObject can parse.
            SetLicenseKey("", "", "", true);
        }

        public static string GetEmail()
        {
            JObject wObj = GetJsonObject();
            // When the key is absent, the indexer returns null and the string cast gives null.
            string result = (string)wObj["email"];
            return result;
        }
        public static string GetLicenseKey()
        {
            JObject wObj = GetJsonObject();
            string result = (string)wObj["licensekey"];
            return result;
        }
        
        public static string GetTokenFromServer()
        {
            JObject requestObj = GetJsonObject();
            Task<JObject> task =  HttpClientHelper.SendPost2(requestObj,
                SystemVariable.LicenseServerTokenURL_);
            // Result blocks the calling thread until the post finishes, and a failure surfaces as
            // an AggregateException.
            JObject response = task.Result;
            string result = (string)response["token"];
            return result;
        }
        
        
        public static void SetToken(string token, string timestamp)
        {
            // The token is kept in its own file and fully overwritten each time, apart from
            // license.json.
            JObject wObj = new JObject();
            wObj["token"] = token;
            wObj["timestamp"] = timestamp;
            File.WriteAllText(SystemVariable.LicensePath_ + @"\token.json",
                wObj.ToString());
        }
#endregion local
    }
}
