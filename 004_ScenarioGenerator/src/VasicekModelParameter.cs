/*
 * Holds Vasicek parameters from JSON files under parameter\vasicek, with one full parameter row
 * per date. load_parameter_from_file turns every entry of the file's data object into a
 * VasicekModelParameterData in ParameterDataList_. load_json builds a single
 * SelectedParameterData_ from one flat object. view builds a VasicekModelParameterView over this
 * instance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public class VasicekModelParameter : ModelParameter
    {
        public VasicekModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\vasicek");
            ParameterDataList_ = new ObservableCollection<VasicekModelParameterData>();
        }

        /// <summary>
        /// One dated row holding the four model values r0, alpha, longterm and sigma.
        /// </summary>
        public class VasicekModelParameterData
        {
            public VasicekModelParameterData()
            {
            }

            public DateTime RefDate_ { get; set; }
            public double R0_ { get; set; }
            public double Alpha_ { get; set; }
            public double LongTerm_ { get; set; }
            public double Sigma_ { get; set; }
        }

        public VasicekModelParameterData SelectedParameterData_ { get; set; }
        public ObservableCollection<VasicekModelParameterData> ParameterDataList_ { get; set; }

        override public void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            JObject json;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                json = JObject.Parse(sr.ReadToEnd());
            }
            Name_ = (string)json["name"];
            var jdata = (JObject)json["data"];
            // Clearing here makes a reload replace all rows; JsonData_ is not assigned in this
            // method, so this list is where the file's data ends up.
            ParameterDataList_.Clear();

            foreach ( var data in jdata )
            {
                // Each key becomes RefDate_ through Convert.ToDateTime, and each value must be an
                // object with numeric r0, alpha, longterm and sigma. A bad date or a missing key
                // throws mid-loop and keeps the rows added so far.
                ParameterDataList_.Add(new VasicekModelParameterData
                {
                    RefDate_ = Convert.ToDateTime(data.Key),
                    R0_ = (double)data.Value["r0"],
                    Alpha_ = (double)data.Value["alpha"],
                    LongTerm_ = (double)data.Value["longterm"],
                    Sigma_ = (double)data.Value["sigma"],
                });
            }
        }

        override public System.Windows.Controls.Control view()
        {
            var v = new VasicekModelParameterView();
            v.read_parameter(this);
            return v;
        }

        override public void load_json(Newtonsoft.Json.Linq.JObject json)
        {
            // A new object replaces SelectedParameterData_ rather than editing it. Its RefDate_ is
            // the moment of the call, not a date from the JSON, and it is not added to
            // ParameterDataList_.
            SelectedParameterData_ = new VasicekModelParameterData
            {
                RefDate_ = DateTime.Now,
                R0_ = (double)json["r0"],
                Alpha_ = (double)json["alpha"],
                LongTerm_ = (double)json["longterm"],
                Sigma_ = (double)json["sigma"],
            };
        }
    }
}
