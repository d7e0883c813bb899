/*
 * Holds a GK model parameter set read from JSON files under the user data folder parameter\gk.
 * load_parameter_from_file keeps the file, its name and its per-date data object, and lists that
 * object's date keys in RefDateList_. load_json then fills the spot value and the domestic,
 * foreign and sigma curves from one JSON object that the caller passes in. view builds a
 * GKModelParameterView over this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public class GKModelParameter : ModelParameter
    {
        public GKModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\gk");
            RefDateList_ = new ObservableCollection<DateTime>();
            // The curve objects are created once here and afterwards only cleared and refilled, so
            // any holder of these references sees the current data.
            DomRfCurve_ = new YieldTsCurve() { Name_ = "DOMESTIC_RF" };
            ForRfCurve_ = new YieldTsCurve() { Name_ = "FOREIGN_RF" };
            VolCurve_ = new VolTsCurve() { Name_ = "SIGMA" };
        }

        public ObservableCollection<DateTime> RefDateList_ { get; set; }
        public double X0_ { get; set; }
        public YieldTsCurve DomRfCurve_ { get; set; }
        public YieldTsCurve ForRfCurve_ { get; set; }
        public VolTsCurve VolCurve_ { get; set; }

        override public void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            JObject json;
            using (var sr = new StreamReader(file.FullName))
            {
                // The whole file is parsed before Name_, JsonData_ or the date list change, so a
                // malformed file throws with only ThisFile_ already replaced.
                json = JObject.Parse(sr.ReadToEnd());
            }
            Name_ = (string)json["name"];
            JsonData_ = (JObject)json["data"];

            RefDateList_.Clear();
            foreach (var data in JsonData_)
            {
                // Each key of the data object is parsed with Convert.ToDateTime in the current
                // culture; a key that is not a date throws and leaves the list partly filled.
                RefDateList_.Add(Convert.ToDateTime(data.Key));
            }
        }

        override public System.Windows.Controls.Control view()
        {
            var v = new GKModelParameterView();
            v.read_parameter(this);
            return v;
        }

        override public void load_json(Newtonsoft.Json.Linq.JObject json)
        {
            // Expects x0 plus dom_rf_curve, for_rf_curve and sigma_curve, each holding a values
            // array of tenor/value pairs. A missing key throws instead of defaulting, and fields
            // set before it stay overwritten.
            X0_ = (double)json["x0"];

            var jdata = (JArray)json["dom_rf_curve"]["values"];
            // Clearing before adding makes repeated loads replace the curve points rather than
            // append to them.
            DomRfCurve_.YieldTsCurveData_.Clear();
            foreach (var j in jdata)
            {
                DomRfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData
                {
                    Tenor_ = (string)j["tenor"],
                    Rate_ = (double)j["value"]
                });
            }

            jdata = (JArray)json["for_rf_curve"]["values"];
            ForRfCurve_.YieldTsCurveData_.Clear();
            foreach (var j in jdata)
            {
                ForRfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData
                {
                    Tenor_ = (string)j["tenor"],
                    Rate_ = (double)j["value"]
                });
            }

            jdata = (JArray)json["sigma_curve"]["values"];
            VolCurve_.VolTsCurveData_.Clear();
            foreach (var j in jdata)
            {
                VolCurve_.VolTsCurveData_.Add(new VolTsCurveData
                {
                    Tenor_ = (string)j["tenor"],
                    Rate_ = (double)j["value"]
                });
            }
        }
    }
}
