/*
 * Holds the inputs of the model stored under parameter\cir1fext: one fitted yield curve plus the
 * scalars r0, alpha, longterm and sigma. load_parameter_from_file reads a named JSON file, keeps
 * its "data" object and lists its keys as reference dates. load_json rebuilds the curve first and
 * then reads the four scalars from the same JSON object. view builds the matching editor and hands
 * it this instance.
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
    public class CIR1FExtModelParameter : ModelParameter
    {

        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public YieldTsCurve FittingCurve_ { get; set; }

        public double R0_ { get; set; }

        public double Alpha_ { get; set; }

        public double LongTerm_ { get; set; }

        public double Sigma_ { get; set; }

        public CIR1FExtModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\cir1fext");
            RefDateList_ = new ObservableCollection<DateTime>();


            FittingCurve_ = new YieldTsCurve { Name_ = "FITTING" };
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
            // Cleared first so a second file replaces the dates; each key of data is parsed as a
            // date, in file order.
            RefDateList_.Clear();
            foreach (var item in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(item.Key));
            }

        }

        override public Control view()
        {
            CIR1FExtModelParameterView view = new CIR1FExtModelParameterView();
            view.read_parameter(this);
            return view;
        }

        override public void load_json(JObject json)
        {
            // The curve is replaced before the scalars are read, so a missing r0, alpha, longterm
            // or sigma throws with the new curve already in place and the older scalars left.
            var fittingcurve = (JArray)json["fitting_curve"]["values"];
            FittingCurve_.YieldTsCurveData_.Clear();
            foreach (var item in fittingcurve)
            {
                // A point such as {"tenor": "3Y", "value": 0.021} becomes Tenor_ "3Y", Rate_
                // 0.021.
                FittingCurve_.YieldTsCurveData_.Add(new YieldTsCurveData { Tenor_ = (string)item["tenor"], Rate_ = (double)item["value"] });
            }

            this.R0_ = (double)json["r0"];
            this.Alpha_ = (double)json["alpha"];
            this.LongTerm_ = (double)json["longterm"];
            this.Sigma_ = (double)json["sigma"];
        }

    }
}
