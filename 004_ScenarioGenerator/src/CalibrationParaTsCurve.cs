/*
 * Holds a calibration parameter curve as an observable list of rows. Each row has a tenor, an
 * initial value, a result value and a fixed flag. The curve moves between three forms: a key map
 * that editor_build reads and build_contents writes back, a JSON object that load_from_json reads
 * and ToJObject writes, and the bound view returned by view. Every key-map key is
 * "CALIBRATION_PARA_" + Name_ + a suffix, so Name_ must be set before either key-map method runs.
 * The row commands and the view share the collection created in the constructor, which the loading
 * methods clear and refill instead of replacing.
 */
using Newtonsoft.Json.Linq;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CalibrationParaTsCurve : TsCurve, IBuildContents, IView, INotifyPropertyChanged
    {
        #region PropertyChanged
        /// <remarks>PropertyChanged</remarks>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <remarks>RaisePropertyChanged</remarks>
        protected void RaisePropertyChanged(String propertyName)
        {
            // Raises only when a handler is attached, since the event field is null with no
            // subscribers.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                new PropertyChangedEventArgs(propertyName));
        }
        #endregion PropertyChanged

        #region Property

        /// <remarks>관리 클릭이벤트</remarks>
        public AddRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData> ParaTsCurveCurve_AddRowCommand_ { get; set; }
        /// <remarks>관리 클릭이벤트</remarks>
        public DeleteRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData> ParaTsCurve_DeleteRowCommand_ { get; set; }
        /// <remarks>관리 클릭이벤트</remarks>
        public ClearRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData> ParaTsCurve_ClearRowCommand_ { get; set; }

        /// <remarks>CalibrationParaTsCurveData</remarks>
        public ObservableCollection<CalibrationParaTsCurveData> CalibrationParaTsCurveData_
        {
            get { return calibrationParaTsCurveData_; }
            set
            {
                // Compares references, so assigning the same collection instance raises no
                // notification.
                if (calibrationParaTsCurveData_ != value)
                {
                    calibrationParaTsCurveData_ = value;
                    RaisePropertyChanged("CalibrationParaTsCurveData_");
                }
            }
        }
        ObservableCollection<CalibrationParaTsCurveData> calibrationParaTsCurveData_;

        public string DisplayName_ { get; set; }

        /// <summary>
        /// Start of every key this class reads or writes, in front of "PARA_" and Name_.
        /// </summary>
        private string Prefix_ = "CALIBRATION_";
        #endregion Property

        public CalibrationParaTsCurve() : base()
        {
            // Assigned to the field before the commands are built, so all three commands are
            // constructed with this same collection.
            calibrationParaTsCurveData_ = new ObservableCollection<CalibrationParaTsCurveData>();

            //add, remove, clear
            ParaTsCurveCurve_AddRowCommand_ = new AddRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData>(this, calibrationParaTsCurveData_);
            ParaTsCurve_DeleteRowCommand_ = new DeleteRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData>(this, calibrationParaTsCurveData_);
            ParaTsCurve_ClearRowCommand_ = new ClearRowCommand<CalibrationParaTsCurve, CalibrationParaTsCurveData>(this, calibrationParaTsCurveData_);

            // Placeholder name. Keys built before a real name is assigned would contain "NotDef".
            Name_ = "NotDef";
            DisplayName_ = "NotDef";        
        }

        #region Method
        /// <summary>
        /// Rebuilds the rows from four parallel list-valued entries of the key map, matched by
        /// position.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // Cleared in place so repeated calls do not append to old rows and bindings keep the
            // same collection.
            calibrationParaTsCurveData_.Clear();

            // For Name_ "Vol" the key is "CALIBRATION_PARA_Vol_CURVE_TENOR". A missing key makes
            // the dictionary indexer throw KeyNotFoundException.
            List<string> tenors = KeyMap[Prefix_ + "PARA_" + Name_ + "_CURVE_TENOR"].parsingValue_list();
            List<double> initvalues = KeyMap[Prefix_ + "PARA_" + Name_ + "_CURVE_INITVALUE"].parsingValue_list_toDouble();
            List<double> resultvalues = KeyMap[Prefix_ + "PARA_" + Name_ + "_CURVE_RESULTVALUE"].parsingValue_list_toDouble();
            List<bool> fixedArray = KeyMap[Prefix_ + "PARA_" + Name_ + "_CURVE_FIXES"].parsingValue_list_toBoolean();

            // The tenor list sets the row count. The other three lists must be at least as long,
            // or indexing throws ArgumentOutOfRangeException. Extra entries in them are ignored.
            for (int i = 0; i < tenors.Count; i++)
            {
                calibrationParaTsCurveData_.Add(new CalibrationParaTsCurveData()
                {
                    Tenor_ = tenors[i],
                    InitValue_ = initvalues[i],
                    ResultValue_ = resultvalues[i],
                    Fix_ = fixedArray[i],
                });
            }
        }
        /// <summary>
        /// Writes the rows back as the four list keys that editor_build reads, one line per key.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();

            // All four lists are projected from the rows in the same order, so position i in each
            // describes row i, as editor_build expects.
            List<string> tenors = calibrationParaTsCurveData_.Select(data => data.Tenor_).ToList<string>();
            List<string> initlvalues = calibrationParaTsCurveData_.Select(data => data.InitValue_.ToString()).ToList<string>();
            List<string> resultvalues = calibrationParaTsCurveData_.Select(data => data.ResultValue_.ToString()).ToList<string>();
            // A bool's ToString gives "True" or "False".
            List<string> fixes = calibrationParaTsCurveData_.Select(data => data.Fix_.ToString()).ToList<string>();            

            sb.AppendLine(InputKeyValue.MakeListStr(Prefix_ + "PARA_" + Name_ + "_CURVE_TENOR", tenors));
            sb.AppendLine(InputKeyValue.MakeListStr(Prefix_ + "PARA_" + Name_ + "_CURVE_INITVALUE", initlvalues));
            sb.AppendLine(InputKeyValue.MakeListStr(Prefix_ + "PARA_" + Name_ + "_CURVE_RESULTVALUE", resultvalues));
            sb.AppendLine(InputKeyValue.MakeListStr(Prefix_ + "PARA_" + Name_ + "_CURVE_FIXES", fixes));
            
            return sb.ToString();
        }

        public void load_from_json(JObject json)
        {
            CalibrationParaTsCurveData_.Clear();

            // A missing JSON key yields a null token, so the cast gives null and reading Count
            // throws.
            JArray temp_tenors_array = (JArray)json["tenors"];
            JArray temp_initialcurve_array = (JArray)json["initialcurve"];
            JArray temp_resultcurve_array = (JArray)json["resultcurve"];
            JArray resultcurve_fixed_array = (JArray)json["fixed"];

            // As in editor_build, the tenors array sets the count and the other arrays are indexed
            // by the same position.
            for (int i = 0; i < temp_tenors_array.Count; i++)
            {
                var d = new CalibrationParaTsCurveData();
                // These explicit token conversions throw when an element cannot be converted to
                // the target type.
                d.Tenor_ = (string)temp_tenors_array[i];
                d.InitValue_ = (double)temp_initialcurve_array[i];
                d.ResultValue_ = (double)temp_resultcurve_array[i];
                d.Fix_ = (bool)resultcurve_fixed_array[i];

                CalibrationParaTsCurveData_.Add(d);
            }
        }

        #endregion Method

        #region View
        public override Control view()
        {
            // A new view is built on each call and bound to this instance, so edits in any view
            // change these same rows.
            CalibrationParaTsCurveView v = new CalibrationParaTsCurveView();
            v.read_para(this);

            return v;
        }
        #endregion View

        #region Market
        /// <summary>
        /// 시장을 읽는 경우 만들수 있는 데이터를 만든다.
        /// </summary>
        public override object get_new_data()
        {
            // Passes (tenor, result value) pairs in row order. Initial values and fixed flags are
            // not used.
            List<KeyValuePair<string, double>> curveKeyValue = new List<KeyValuePair<string, double>>();
            foreach (var curveRow in calibrationParaTsCurveData_)
            {
                curveKeyValue.Add(new KeyValuePair<string, double>(curveRow.Tenor_, curveRow.ResultValue_));
            }

            // The returned row is not added to the collection here. Only Tenor_ and ResultValue_
            // are set, so InitValue_ stays 0 and Fix_ stays false.
            var row = new CalibrationParaTsCurveData();
            var v = make_new_data(curveKeyValue);
            row.Tenor_ = v.Key;
            row.ResultValue_ = v.Value;
            return row;
        }
        public override void setMarketData(object data)
        {
        }
        #endregion Market

        #region Graph
        /// <summary>
        /// The calibrated result values by tenor, tenors as year fractions.
        /// </summary>
        public override List<DataPoint> get_graph(double maxYear)
        {
            List<DataPoint> points = new List<DataPoint>();
            foreach (var curveRow in calibrationParaTsCurveData_)
            {
                // QLNet's Period parses the tenor text and ToTimeFrac converts it to years for the
                // x axis. Points keep row order and are not sorted.
                points.Add(new DataPoint(new QLNet.Period(curveRow.Tenor_).ToTimeFrac(), curveRow.ResultValue_));
            }
            return points;
        }

        /// <summary>
        /// {"tenors", "initialcurve", "resultcurve", "fixed"}, the shape load_from_json reads.
        /// </summary>
        public override JObject ToJObject()
        {
            JObject json = new JObject();
            // Writes the same four keys, in the same row order, that load_from_json reads, so the
            // output can be loaded back.
            json["tenors"] = new JArray(calibrationParaTsCurveData_.Select(d => d.Tenor_));
            json["initialcurve"] = new JArray(calibrationParaTsCurveData_.Select(d => d.InitValue_));
            json["resultcurve"] = new JArray(calibrationParaTsCurveData_.Select(d => d.ResultValue_));
            json["fixed"] = new JArray(calibrationParaTsCurveData_.Select(d => d.Fix_));
            return json;
        }
        #endregion Graph
    }

    /// <summary>
    /// One curve row. Each setter raises PropertyChanged only when the value actually changes, so
    /// grid edits and code updates stay in step without redundant notifications.
    /// </summary>
    public class CalibrationParaTsCurveData : INotifyPropertyChanged
    {
        /// <remarks>PropertyChanged</remarks>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <remarks>RaisePropertyChanged</remarks>
        protected void RaisePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                new PropertyChangedEventArgs(propertyName));
        }

        #region Property
        /// <remarks>Tenor__</remarks>
        public String Tenor_
        {
            get { return tenor_; }
            set
            {
                // String comparison here is by value, so setting equal text raises nothing.
                if (tenor_ != value)
                {
                    tenor_ = value;
                    RaisePropertyChanged("Tenor_");
                }
            }
        }
        /// <remarks>InitValue_</remarks>
        public double InitValue_
        {
            get { return initValue_; }
            set
            {
                if (initValue_ != value)
                {
                    initValue_ = value;
                    RaisePropertyChanged("InitValue_");
                }
            }
        }
        /// <remarks>resultValue_</remarks>
        public double ResultValue_
        {
            get { return resultValue_; }
            set
            {
                if (resultValue_ != value)
                {
                    resultValue_ = value;
                    RaisePropertyChanged("ResultValue_");
                }
            }
        }
        /// <remarks>Fix_</remarks>
        public Boolean Fix_
        {
            get { return fix_; }
            set
            {
                if (fix_ != value)
                {
                    fix_ = value;
                    RaisePropertyChanged("Fix_");
                }
            }
        }

        protected String tenor_;
        protected double initValue_;
        protected double resultValue_;        
        protected Boolean fix_;
        #endregion Property        
    }
}
