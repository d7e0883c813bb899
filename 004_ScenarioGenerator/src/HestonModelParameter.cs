/*
 * Holds Heston model parameters read from JSON files under parameter\heston.
 * load_parameter_from_file records the file, its name, the per-date data object and its date keys.
 * load_json then sets the spot value, the risk-free and dividend curves and five scalar parameters
 * from one object passed in. view builds a HestonModelParameterView over this instance, and the
 * constructor sets a default size of 850 by 400.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public class HestonModelParameter : ModelParameter
    {
        public HestonModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\heston");
            RefDateList_ = new ObservableCollection<DateTime>();
            RfCurve_ = new YieldTsCurve() { Name_ = "Rf" };
            DivCurve_ = new YieldTsCurve() { Name_ = "Div" };
            Width_ = 850;
            Height_ = 400;
        }

        public ObservableCollection<DateTime> RefDateList_ { get; set; }
        public double X0_ { get; set; }
        public YieldTsCurve RfCurve_ { get; set; }
        public YieldTsCurve DivCurve_ { get; set; }

        // parameter
        public double V0_ { get; set; }
        public double Rho_ { get; set; }
        public double LongVariance_ { get; set; }
        public double Kapa_ { get; set; }
        public double VolOfVol_ { get; set; }

        override public void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            JObject json;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                json = JObject.Parse(sr.ReadToEnd());
            }
            Name_ = (string)json["name"];
            JsonData_ = (JObject)json["data"];

            RefDateList_.Clear();
            // The date list follows the key order of the data object as read from the file;
            // nothing here sorts it.
            foreach (var data in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(data.Key));
            }
        }

        override public System.Windows.Controls.Control view()
        {
            var v = new HestonModelParameterView();
            v.read_parameter(this);
            return v;
        }

        /// <summary>
        /// Fields are assigned in this order, so if a later key such as volofvol is missing, the
        /// cast throws after x0 and both curves have already been replaced.
        /// </summary>
        override public void load_json(Newtonsoft.Json.Linq.JObject json)
        {
            X0_ = (double)json["x0"];

            var jdata = (JArray)json["rf_curve"]["values"];
            // Clearing first makes each load replace the points; an empty values array leaves the
            // curve empty.
            RfCurve_.YieldTsCurveData_.Clear();
            foreach (var j in jdata)
            {
                RfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData
                {
                    Tenor_ = (string)j["tenor"],
                    Rate_ = (double)j["value"]
                });
            }

            jdata = (JArray)json["div_curve"]["values"];
            DivCurve_.YieldTsCurveData_.Clear();
            foreach (var j in jdata)
            {
                DivCurve_.YieldTsCurveData_.Add(new YieldTsCurveData
                {
                    Tenor_ = (string)j["tenor"],
                    Rate_ = (double)j["value"]
                });
            }

            // The scalar keys are read by their exact names, including kapa and volofvol, and each
            // must hold a number.
            V0_ = (double)json["v0"];
            Rho_ = (double)json["rho"];
            LongVariance_ = (double)json["long_variance"];
            Kapa_ = (double)json["kapa"];
            VolOfVol_ = (double)json["volofvol"];
        }
    }
}
