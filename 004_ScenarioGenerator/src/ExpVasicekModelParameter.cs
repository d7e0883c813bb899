/*
 * Loads ExpVasicek parameter sets from a JSON file into a bindable list with one entry per
 * reference date, and separately builds a single selected set from a bare JSON object.
 * load_parameter_from_file fills ParameterDataList_ from the file's "data" map. load_json fills
 * SelectedParameterData_ without touching that list. view wraps the instance in its editor
 * control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class ExpVasicekModelParameter : ModelParameter
    {                

        public ExpVasicekModelParameter()
            : base()
        {
            // The folder is built by plain string concatenation with a backslash separator, so it
            // always lands under SystemVariable.UserDataPath_ as parameter\expvasicek.
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\expvasicek");
            ParameterDataList_ = new ObservableCollection<ExpVasicekModelParameterData>();
        }

        public ExpVasicekModelParameterData SelectedParameterData_ { get; set; }

        public ObservableCollection<ExpVasicekModelParameterData> ParameterDataList_ { get; set; }

        public class ExpVasicekModelParameterData
        {
            public ExpVasicekModelParameterData()
            {                
            }

            public DateTime RefDate_ { get; set; }
            public double R0_ { get; set; }
            public double Alpha_ { get; set; }
            public double LongTerm_ { get; set; }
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
            // Clearing first makes a repeat load replace the list rather than append to it; a
            // failing entry later on leaves only the entries read before it.
            ParameterDataList_.Clear();

            // Each key of "data" is parsed with Convert.ToDateTime under the current culture. Its
            // value must hold numeric r0, alpha, longterm and sigma, and a missing field makes the
            // double cast throw.
            foreach (KeyValuePair<string, JToken> pair in jsonData)
            {
                ParameterDataList_.Add(new ExpVasicekModelParameterData() { RefDate_ = Convert.ToDateTime(pair.Key), R0_ = (double)pair.Value["r0"], Alpha_ = (double)pair.Value["alpha"], LongTerm_ = (double)pair.Value["longterm"], Sigma_ = (double)pair.Value["sigma"] });
            }
        }

        public override Control view()
        {
            ExpVasicekModelParameterView view = new ExpVasicekModelParameterView();
            // read_parameter receives this instance, so every call yields a new control built from
            // the current state.
            view.read_parameter(this);
            return view;
        }

        public override void load_json(JObject json)
        {
            // RefDate_ is stamped with the current time rather than read from the JSON, and r0,
            // alpha, longterm and sigma are expected at the top level of the object.
            SelectedParameterData_ = new ExpVasicekModelParameterData() { RefDate_ = DateTime.Now , R0_ = (double)json["r0"], Alpha_ = (double)json["alpha"], LongTerm_ = (double)json["longterm"], Sigma_ = (double)json["sigma"] };
        }        
    }
}
