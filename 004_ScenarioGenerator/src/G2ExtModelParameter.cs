/*
 * Holds G2Ext model settings in two stages. load_parameter_from_file reads a JSON file, keeps its
 * raw "data" object in JsonData_ and lists only the reference dates found as its keys. load_json
 * later fills the fitting curve and the five scalar settings from a single JSON object. Until
 * load_json runs, the curve stays empty and the scalars stay at zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class G2ExtModelParameter : ModelParameter
    {        

        public G2ExtModelParameter()
            : base()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\g2ext");
            RefDateList_ = new ObservableCollection<DateTime>();
            // The curve object is created once and only refilled afterwards, so anything holding a
            // reference to it sees later loads.
            FittingCurve_ = new YieldTsCurve() { Name_ = "FITTING" };
        }

        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public YieldTsCurve FittingCurve_ { get; set; }
        public double Alpha1_ { get; set; }
        public double Alpha2_ { get; set; }
        public double Sigma1_ { get; set; }
        public double Sigma2_ { get; set; }
        public double Corr_ { get; set; }

        public class G2ExtModelParameterData
        {
            public G2ExtModelParameterData()
            {
            }

            public DateTime RefDate_ { get; set; }
            public double Alpha1_ { get; set; }
            public double Alpha2_ { get; set; }
            public double Sigma1_ { get; set; }
            public double Sigma2_ { get; set; }
            public double Corr_ { get; set; }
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

            // Values are not parsed here; the raw "data" object is kept as-is in JsonData_, and
            // only its keys are turned into dates.
            JsonData_ = (JObject)json["data"];

            RefDateList_.Clear();
            // Clearing first makes a reload replace the date list. Any key that Convert.ToDateTime
            // cannot parse throws and leaves the list partly filled.
            foreach (KeyValuePair<string, JToken> pair in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(pair.Key));
            }
        }

        public override Control view()
        {
            G2ExtModelParameterView view = new G2ExtModelParameterView();
            view.read_parameter(this);
            return view;
        }

        public override void load_json(JObject json)
        {
            // Expects fitting_curve.values to be an array of {"tenor", "value"} items; tenors are
            // stored as the raw strings.
            JArray fitjson = (JArray)json["fitting_curve"]["values"];
            // The curve is cleared and refilled before the scalars are read, so a missing scalar
            // field throws after the curve has already been replaced.
            FittingCurve_.YieldTsCurveData_.Clear();
            foreach (JToken pair in fitjson)
            {
                FittingCurve_.YieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = (string)pair["tenor"], Rate_ = (double)pair["value"] });
            }

            Alpha1_ = (double)json["alpha1"];
            Alpha2_ = (double)json["alpha2"];

            Sigma1_ = (double)json["sigma1"];
            Sigma2_ = (double)json["sigma2"];

            // Corr_ is read as given, with no range check.
            Corr_ = (double)json["corr"]; 
        }
    }
}
