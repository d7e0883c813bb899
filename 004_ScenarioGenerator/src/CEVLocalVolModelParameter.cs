/*
 * Holds the inputs of the model stored under parameter\cevlocalvol: a start value, a rate curve, a
 * dividend curve and a volatility surface. load_parameter_from_file reads one named JSON file,
 * keeps its "data" object and lists that object's keys as reference dates. load_json then fills
 * X0_, both curves and the surface from a single JSON object. view builds the matching editor and
 * hands it this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace ScenarioGenerator
{
    public class CEVLocalVolModelParameter : ModelParameter
    {

        /// <summary>
        /// One entry per key of the file's data object, in file order; an ObservableCollection so a
        /// bound list sees the Clear and Add calls.
        /// </summary>
        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public double X0_ { get; set; }

        public YieldTsCurve RfCurve_ { get; set; }
        public YieldTsCurve DivCurve_ { get; set; }
        public VolTsSurface VolSurface_ { get; set; }

        public double Leverage_ { get; set; }

        public CEVLocalVolModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\cevlocalvol");
            RefDateList_ = new ObservableCollection<DateTime>();


            RfCurve_ = new YieldTsCurve { Name_ = "Rf" };
            DivCurve_ = new YieldTsCurve { Name_ = "Div" };
            VolSurface_ = new VolTsSurface { Name_ = "Sigma" };

        }

        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;

            string content;
            using (StreamReader reader = new StreamReader(file.FullName))
            {
                content = reader.ReadToEnd();
            }
            var parameter = JObject.Parse(content);

            Name_ = (string)parameter["name"];
            JsonData_ = (JObject)parameter["data"];
            // Cleared first so loading another file replaces the dates instead of appending; a key
            // such as "2020-01-31" becomes that day at midnight, and an unparsable key throws
            // partway, leaving the dates added before it.
            RefDateList_.Clear();
            foreach (var item in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(item.Key));
            }

        }

        override public Control view()
        {
            CEVLocalVolModelParameterView view = new CEVLocalVolModelParameterView();
            view.read_parameter(this);
            return view;
        }

        override public void load_json(JObject json)
        {
            this.X0_ = (double)json["x0"];

            // X0_ is assigned before any curve is read, so a missing rf_curve or values entry
            // throws with X0_ already changed and both curves still holding their old points.
            var rfcurve = (JArray)json["rf_curve"]["values"];
            RfCurve_.YieldTsCurveData_.Clear();
            foreach (var item in rfcurve)
            {
                // The tenor text is kept as written: {"tenor": "1Y", "value": 0.02} gives Tenor_
                // "1Y" and Rate_ 0.02.
                RfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }

            var divcurve = (JArray)json["div_curve"]["values"];
            DivCurve_.YieldTsCurveData_.Clear();
            foreach (var item in divcurve)
            {
                DivCurve_.YieldTsCurveData_.Add(new YieldTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }

            // The surface parses its own sigma_surface object.
            VolSurface_.load_from_json((JObject)json["sigma_surface"]);
        }

    }
}
