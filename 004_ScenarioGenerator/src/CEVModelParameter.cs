/*
 * Holds the inputs of the model stored under parameter\cev: a start value, rate and dividend
 * curves, a volatility term curve and a leverage number. load_parameter_from_file reads one named
 * JSON file, keeps its "data" object and turns that object's keys into reference dates. load_json
 * fills every field from a single JSON object, in the order x0, rf_curve, div_curve, sigma_curve,
 * leverage. view builds the matching editor and hands it this instance.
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
    public class CEVModelParameter : ModelParameter
    {

        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public double X0_ { get; set; }

        public YieldTsCurve RfCurve_ { get; set; }
        public YieldTsCurve DivCurve_ { get; set; }
        public VolTsCurve VolCurve_ { get; set; }

        public double Leverage_ { get; set; }

        public CEVModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\cev");
            RefDateList_ = new ObservableCollection<DateTime>();


            RfCurve_ = new YieldTsCurve { Name_ = "Rf" };
            DivCurve_ = new YieldTsCurve { Name_ = "Div" };
            VolCurve_ = new VolTsCurve { Name_ = "Sigma" };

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
            // Cleared first so reloading replaces the dates; each key goes through
            // Convert.ToDateTime, so "2021-06-30" becomes that day at midnight and a key it cannot
            // parse throws partway.
            RefDateList_.Clear();
            foreach (var item in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(item.Key));
            }

        }

        override public Control view()
        {
            CEVModelParameterView view = new CEVModelParameterView();
            view.read_parameter(this);
            return view;
        }

        override public void load_json(JObject json)
        {
            this.X0_ = (double)json["x0"];

            // Each values array is fetched before its curve is cleared, so a missing array throws
            // while that curve still holds its previous points.
            var rfcurve = (JArray)json["rf_curve"]["values"];
            RfCurve_.YieldTsCurveData_.Clear();
            foreach (var item in rfcurve)
            {
                // Points keep file order and the tenor text as given, for example "6M" with 0.015.
                RfCurve_.YieldTsCurveData_.Add(new YieldTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }

            var divcurve = (JArray)json["div_curve"]["values"];
            DivCurve_.YieldTsCurveData_.Clear();
            foreach (var item in divcurve)
            {
                DivCurve_.YieldTsCurveData_.Add(new YieldTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }


            // The volatility term curve is rebuilt the same way as the yield curves, one
            // VolTsCurveData per tenor entry.
            var sigmacruve = (JArray)json["sigma_curve"]["values"];
            VolCurve_.VolTsCurveData_.Clear();
            foreach (var item in sigmacruve)
            {
                VolCurve_.VolTsCurveData_.Add(new VolTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }



            // Read last, so a missing or non-numeric leverage throws after all three curves have
            // already been replaced.
            this.Leverage_ = (double)json["leverage"];
        }

    }
}
