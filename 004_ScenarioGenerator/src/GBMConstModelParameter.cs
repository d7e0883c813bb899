/*
 * Loads GBMConst parameter sets from a JSON file into a bindable list keyed by reference date. It
 * also builds one selected set from a bare JSON object. load_parameter_from_file and load_json
 * fill separate members, so loading one never changes the other. view wraps the instance in its
 * editor control.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class GBMConstModelParameter : ModelParameter
    {                

        public GBMConstModelParameter()
            : base()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\gbmconst");
            ParameterDataList_ = new ObservableCollection<GBMConstModelParameterData>();
        }

        public GBMConstModelParameterData SelectedParameterData_ { get; set; }

        public ObservableCollection<GBMConstModelParameterData> ParameterDataList_ { get; set; }

        public class GBMConstModelParameterData
        {
            public GBMConstModelParameterData()
            {
            }

            public DateTime RefDate_ { get; set; }
            public double X0_ { get; set; }
            public double Rf_ { get; set; }
            public double Div_ { get; set; }
            public double Sigma_ { get; set; }
        }

        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;

            JObject json;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                json = JObject.Parse(sr.ReadToEnd());
            }

            Name_ = (string)json["name"];

            JObject jsonData = (JObject)json["data"];
            // Clearing first makes a reload replace the list; a failing entry leaves only the
            // entries read before it.
            ParameterDataList_.Clear();

            // Each key is a date parsed by Convert.ToDateTime under the current culture. Note the
            // field mapping: JSON "drift" goes to Rf_ and "dividend" to Div_, while x0 and sigma
            // map by name.
            foreach (KeyValuePair<string, JToken> pair in jsonData)
            {
                ParameterDataList_.Add(new GBMConstModelParameterData() { RefDate_ = Convert.ToDateTime(pair.Key), X0_ = (double)pair.Value["x0"], Rf_ = (double)pair.Value["drift"], Div_ = (double)pair.Value["dividend"], Sigma_ = (double)pair.Value["sigma"] });
            }
        }

        public override Control view()
        {
            GBMConstModelParameterView view = new GBMConstModelParameterView();
            view.read_parameter(this);
            return view;
        }

        public override void load_json(JObject json)
        {
            // Uses the same drift-to-Rf_ and dividend-to-Div_ mapping as the file loader. RefDate_
            // is the current time, not a value from the JSON.
            SelectedParameterData_ = new GBMConstModelParameterData() { RefDate_ = DateTime.Now, X0_ = (double)json["x0"], Rf_ = (double)json["drift"], Div_ = (double)json["dividend"], Sigma_ = (double)json["sigma"] };
        }        
    }
}
