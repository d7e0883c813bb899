/*
 * User data for index equity options, read as JSON from the calculation\indexeqoption folder under
 * the user data path. load_parameter_from_file turns each entry of a file's data object into a
 * UserData row in InstIDList_, which the view binds to a grid. load_json, reached through the base
 * template and instrument loaders, converts one entry into SelectedParameterData_.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public class VanillaEqIndexOptionUserData:InstrumentUserData
    {
        public VanillaEqIndexOptionUserData()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\calculation\\indexeqoption");
            // Created once and later only cleared and refilled, so a grid bound to this instance
            // keeps seeing updates.
            InstIDList_ = new ObservableCollection<UserData>();
        }
        public class UserData:InstrumentUserData.IUserData
        {
            public UserData()
            {

            }
            public string inst_id { get; set; }
            public string inst_name { get; set; }
            public string inst_type { get; set; }
            public string currency { get; set; }
            public double contractnum { get; set; }
        }
        public UserData SelectedParameterData_ { get; set; }
        public ObservableCollection<UserData> InstIDList_ { get; set; }

        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            string tmp;
            using (StreamReader r = new StreamReader(file.FullName))
            {
                tmp = r.ReadToEnd();
            }
            JObject json = JObject.Parse(tmp);
            Name_ = (string)json["name"];
            // Clearing first makes a new file replace the previous rows instead of adding to them.
            InstIDList_.Clear();
            JObject data = (JObject)json["data"];
            foreach(KeyValuePair<string, JToken> kvp in data)
            {
                // Only the entry values become rows, and their keys are dropped. Json.NET maps
                // properties onto UserData by name, and any that are missing stay null or 0.
                UserData d = kvp.Value.ToObject<UserData>();
                InstIDList_.Add(d);
                
            }


        }
        public override Control view()
        {
            VanillaEqIndexOptionUserDataView view = new VanillaEqIndexOptionUserDataView();
            view.read_data(this);
            return view;
        }
        public override void load_json(JObject json)
        {
            SelectedParameterData_ = ((JToken)json).ToObject<UserData>();
        }
    }
}
