/*
 * Holds GBM model settings in two stages. load_parameter_from_file keeps the raw "data" object of
 * a JSON file in JsonData_ and lists its keys as reference dates. load_json fills the spot value
 * and three term curves (rate, dividend and volatility) from one JSON object. The curve objects
 * are created once and refilled in place, so references to them stay valid across loads. view
 * hands the instance to its editor control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class GBMModelParameter : ModelParameter
    {        
        public GBMModelParameter()
            : base()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\gbm");
            RefDateList_ = new ObservableCollection<DateTime>();
            RfCurve_ = new YieldTsCurve() { Name_ = "Rf" };
            DivCurve_ = new YieldTsCurve() { Name_ = "Div" };
            // Volatility here is a single term curve, not a surface, so it is loaded with the same
            // tenor/value layout as the rate curves.
            VolCurve_ = new VolTsCurve() { Name_ = "Sigma" };
        }  

        public ObservableCollection<DateTime> RefDateList_ { get; set; }
        public double X0_ { get; set; }
        public YieldTsCurve RfCurve_ { get; set; }
        public YieldTsCurve DivCurve_ { get; set; }
        public VolTsCurve VolCurve_ { get; set; }        

        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;

            JObject json;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                json = JObject.Parse(sr.ReadToEnd());
            }

            Name_ = (string)json["name"];

            // No values are parsed at this point; the dates come from the keys alone, and a key
            // Convert.ToDateTime cannot parse throws.
            JsonData_ = (JObject)json["data"];

            RefDateList_.Clear();
            foreach (KeyValuePair<string, JToken> pair in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(pair.Key));
            }
        }

        public override Control view()
        {
            GBMModelParameterView view = new GBMModelParameterView();
            view.read_parameter(this);
            return view;
        }

        public override void load_json(JObject json)
        {
            // Fields are replaced in order: x0, then the rate, dividend and volatility curves. A
            // missing section throws after the earlier ones have already been overwritten.
            X0_ = (double)json["x0"];

            JArray rfjson = (JArray)json["rf_curve"]["values"];
            RfCurve_.YieldTsCurveData_.Clear();

            foreach (JToken pair in rfjson)
            {
                RfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = (string)pair["tenor"], Rate_ = (double)pair["value"] });
            }

            JArray divjson = (JArray)json["div_curve"]["values"];
            DivCurve_.YieldTsCurveData_.Clear();

            foreach (JToken pair in divjson)
            {
                DivCurve_.YieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = (string)pair["tenor"], Rate_ = (double)pair["value"] });
            }

            // Each "sigma_curve" item maps "value" into Rate_ of VolTsCurveData, and the tenor is
            // kept as its raw string.
            JArray volcurvejson = (JArray)json["sigma_curve"]["values"];
            VolCurve_.VolTsCurveData_.Clear();

            foreach (JToken pair in volcurvejson)
            {
                VolCurve_.VolTsCurveData_.Add(new VolTsCurveData() { Tenor_ = (string)pair["tenor"], Rate_ = (double)pair["value"] });
            }
        }
    }
}
