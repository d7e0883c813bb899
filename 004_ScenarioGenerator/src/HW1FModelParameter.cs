/*
 * Model parameter sets for a one-factor short-rate model and a constant CEV model, each read from
 * a JSON file whose "name" field labels the set and whose "data" object is keyed by reference
 * date. For the short-rate model, the file load only records the dates and keeps the raw data. A
 * later load_date call then picks one date's entry, and load_json refills the fitting, alpha and
 * sigma curves from it. The CEV model instead parses every date's entry into a list at load time,
 * and its load_json builds one selected entry. view() hands the object to a matching view control
 * that reads its state.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class HW1FModelParameter : ModelParameter
    {
        public HW1FModelParameter()
        {
            // The base constructor runs first, so this 850 by 500 size replaces the default 600 by
            // 400.
            this.Width_ = 850.0;
            this.Height_ = 500.0;
            // load_json_template looks for template files in a template subfolder of this
            // directory.
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\hw1f");
            RefDateList_ = new ObservableCollection<DateTime>();

            FittingCurveLabelName_ = SystemVariable.LabelName.FittingCurve_;
            AlphaLabelName_ = SystemVariable.LabelName.MeanReverting_;
            SigmaLabelName_ = SystemVariable.LabelName.Volatility_;

            FittingCurve_ = new YieldTsCurve()
            {
                Name_ = @"FittingCurve"
            };

            AlphaCurve_ = new ParaTsCurve()
            {
                Name_ = @"Alpha"
            };

            SigmaCurve_ = new ParaTsCurve()
            {
                Name_ = @"Sigma"
            };

        }

        /// <summary>
        /// Filled from the keys of the data object, in the order the file lists them.
        /// </summary>
        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public string FittingCurveLabelName_ { get; set; }
        public string AlphaLabelName_ { get; set; }
        public string SigmaLabelName_ { get; set; }
        public YieldTsCurve FittingCurve_ { get; set; }
        public ParaTsCurve AlphaCurve_ { get; set; }
        public ParaTsCurve SigmaCurve_ { get; set; }



        /// <summary>
        /// Stores the data object in JsonData_ for later load_date calls and lists its keys as
        /// dates; the curves are not touched here. RefDateList_ is cleared before the loop, so a
        /// key that Convert.ToDateTime cannot parse throws and leaves the list partly filled.
        /// </summary>
        override public void load_parameter_from_file(System.IO.FileInfo file)
        {
            ThisFile_ = file;
            JObject _jobject;
            using (StreamReader reader = new StreamReader(file.FullName))
                _jobject = JObject.Parse(reader.ReadToEnd());

            Name_ = (String)_jobject["name"];
            JsonData_ = (JObject)_jobject["data"];

            RefDateList_.Clear();
            foreach (var json_data in JsonData_)
            {
                // load_date looks entries up by the yyyy-MM-dd form of a date, so a key such as
                // "2020-01-31" becomes 31 Jan 2020 and maps back to the same key.
                RefDateList_.Add(System.Convert.ToDateTime(json_data.Key));
            }
        }

        override public Control view()
        {
            HW1FModelParameterView model_view = new HW1FModelParameterView();
            model_view.read_parameter(this);

            return model_view;
        }

        /// <summary>
        /// Expects fitting_curve, alpha_curve and sigma_curve objects, each with a values array of
        /// tenor/value rows. Each curve is cleared before it is refilled, so the result reflects
        /// only this entry. For example, the row {"tenor":"1Y","value":0.02} becomes Tenor_ "1Y"
        /// and Rate_ 0.02.
        /// </summary>
        override public void load_json(JObject json)
        {
            // Fitting curve.
            {
                JArray fitting_curve = (JArray)json["fitting_curve"]["values"];
                FittingCurve_.YieldTsCurveData_.Clear();
                foreach (JToken row in fitting_curve)
                {
                    FittingCurve_.YieldTsCurveData_.Add(
                        new YieldTsCurveData()
                        {
                            Tenor_ = (String)row["tenor"],
                            Rate_ = (Double)row["value"],
                        }
                    );
                }
            }

            // Alpha curve.
            {
                JArray alpha_curve = (JArray)json["alpha_curve"]["values"];

                // Alpha and sigma values are also stored in Rate_, the single value field of
                // ParaTsCurveData.
                AlphaCurve_.ParaTsCurveData_.Clear();
                foreach (JToken row in alpha_curve)
                {
                    AlphaCurve_.ParaTsCurveData_.Add(
                        new ParaTsCurveData()
                        {
                            Tenor_ = (String)row["tenor"],
                            Rate_ = (Double)row["value"],
                        }
                    );
                }
            }

            // Sigma curve.
            {
                JArray sigma_curve = (JArray)json["sigma_curve"]["values"];
                SigmaCurve_.ParaTsCurveData_.Clear();
                foreach (JToken row in sigma_curve)
                {
                    SigmaCurve_.ParaTsCurveData_.Add(
                        new ParaTsCurveData()
                        {
                            Tenor_ = (String)row["tenor"],
                            Rate_ = (Double)row["value"],
                        }
                    );
                }
            }
        }
    }

    /// <summary>
    /// Reuses the HW1F curves, file format, loading and view. Its constructor runs after the HW1F
    /// one, so this bk1f directory replaces the hw1f directory.
    /// </summary>
    public class BK1FModelParameter : HW1FModelParameter
    {
        public BK1FModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\bk1f");
        }
    }


    public class CEVConstModelParameter : ModelParameter
    {
        public CEVConstModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + @"\parameter\cevconst");
            ParameterDataList_ = new ObservableCollection<CEVConstModelParameterData>();
        }

        /// <summary>
        /// Set only by load_json, from a single entry.
        /// </summary>
        public CEVConstModelParameterData SelectedParameterData_ { get; set; }

        public ObservableCollection<CEVConstModelParameterData> ParameterDataList_ { get; set; }

        public class CEVConstModelParameterData
        {
            public CEVConstModelParameterData()
            {

            }
            public DateTime RefDate_ { get; set; }
            public double X0_ { get; set; }
            public double Rf_ { get; set; }
            public double Div_ { get; set; }
            public double Sigma_ { get; set; }
            public double Leverage_ { get; set; }
        }

        /// <summary>
        /// Parses every date's entry into ParameterDataList_ at once. The JSON field drift is
        /// stored as Rf_ and dividend as Div_. Unlike the HW1F load, this does not set JsonData_.
        /// </summary>
        override public void load_parameter_from_file(System.IO.FileInfo file)
        {
            ThisFile_ = file;
            // Load json file.
            JObject _jobject;
            using (StreamReader reader = new StreamReader(file.FullName))
                _jobject = JObject.Parse(reader.ReadToEnd());

            Name_ = (String)_jobject["name"];
            JObject list = (JObject)_jobject["data"];
            ParameterDataList_.Clear();

            foreach (var json_data in list)
            {

                ParameterDataList_.Add(new CEVConstModelParameterData()
                {
                    RefDate_ = System.Convert.ToDateTime(json_data.Key),
                    X0_ = (double)json_data.Value["x0"],
                    Rf_ = (double)json_data.Value["drift"],
                    Div_ = (double)json_data.Value["dividend"],
                    Sigma_ = (double)json_data.Value["sigma"],
                    Leverage_ = (double)json_data.Value["leverage"],
                });
            }
        }

        override public Control view()
        {
            CEVConstModelParameterView model_view = new CEVConstModelParameterView();
            model_view.read_parameter(this);

            return model_view;
        }

        override public void load_json(JObject json)
        {
            // The entry passed here holds no date field, so RefDate_ is set to the current time.
            SelectedParameterData_ = new CEVConstModelParameterData()
            {
                RefDate_ = System.DateTime.Now,
                X0_ = (double)json["x0"],
                Rf_ = (double)json["drift"],
                Div_ = (double)json["dividend"],
                Sigma_ = (double)json["sigma"],
                Leverage_ = (double)json["leverage"],
            };
        }

    }
}
