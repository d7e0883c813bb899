/*
 * Holds one named yield term structure as tenor and rate rows, together with its interpolation and
 * extrapolation choices. It converts that structure to and from the scenario's key text, JSON and
 * a plotted line. editor_build reads the keys prefixed by Name_ and may copy another yield curve
 * variable found in CurveVariables_, which starts empty. That list must therefore be filled by
 * refresh_curve_variable, which needs VariablesSection_, before a reference can be resolved.
 * build_contents writes the same keys back. get_graph asks the native interpolation module for a
 * dense line and falls back to the raw points.
 */
using static InsuranceHedge.MarketDataViewModel;
using Newtonsoft.Json.Linq;
using OxyPlot;
using QLNet;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Yield term structure input of a model (risk-free, dividend, fitting and discount curves).
    /// It follows VolTsCurve: the keys are NAME_CURVE_TENOR, _VALUE, _INTERPOLATION,
    /// _EXTRAPOLATION, _REF and _REF_USING; with a reference in use the referenced yield curve
    /// variable's points replace its own.
    /// </summary>
    public class YieldTsCurve : TsCurve, INotifyPropertyChanged
    {
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The delegate is copied first so that an unsubscribe on another thread, between the
            // check and the call, cannot leave a null handler.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Command
        public AddRowCommand<YieldTsCurve, YieldTsCurveData> YieldTsCurve_AddRowCommand_ { get; set; }
        public DeleteRowCommand<YieldTsCurve, YieldTsCurveData> YieldTsCurve_DeleteRowCommand_ { get; set; }
        public ClearRowCommand<YieldTsCurve, YieldTsCurveData> YieldTsCurve_ClearRowCommand_ { get; set; }
        #endregion

        #region PropertyMember
        /// <summary>
        /// The choices offered for the reference, filled by refresh_curve_variable and searched by
        /// name in editor_build.
        /// </summary>
        ObservableCollection<Variable> curveVariables_ = null;
        ObservableCollection<YieldTsCurveData> yieldTsCurveData_ = null;
        protected _Interpolation1D yieldTsCurve_Interpolation_;
        protected _Extrapolation1D yieldTsCurve_Extrapolation_;
        /// <summary>
        /// Null until editor_build or a binding sets it. build_contents writes "None" in that case.
        /// </summary>
        protected YieldCurveVariable yieldTsCurve_Ref_;
        #endregion

        public YieldTsCurve()
            : base()
        {
            yieldTsCurveData_ = new ObservableCollection<YieldTsCurveData>();
            curveVariables_ = new ObservableCollection<Variable>();
            // The row commands are given the collection instance created here. Every method of
            // this class clears and refills that instance rather than replacing it, which keeps
            // the commands and the bound grid on the rows shown.
            YieldTsCurve_AddRowCommand_ = new AddRowCommand<YieldTsCurve, YieldTsCurveData>(this, yieldTsCurveData_);
            YieldTsCurve_DeleteRowCommand_ = new DeleteRowCommand<YieldTsCurve, YieldTsCurveData>(this, yieldTsCurveData_);
            YieldTsCurve_ClearRowCommand_ = new ClearRowCommand<YieldTsCurve, YieldTsCurveData>(this, yieldTsCurveData_);
        }

        #region Properties
        /// <summary>
        /// A plain property with no change notification. build_contents turns it off whenever the
        /// reference name is "None".
        /// </summary>
        public bool IsRefUsing_ { get; set; }
        /// <summary>
        /// Both refresh_curve_variable and get_graph dereference this, so it must be set before
        /// either is called.
        /// </summary>
        public VariablesSection VariablesSection_ { get; set; }

        public ObservableCollection<Variable> CurveVariables_
        {
            get { return curveVariables_; }
            set
            {
                if (curveVariables_ != value)
                {
                    curveVariables_ = value;
                    RaisePropertyChanged("CurveVariables_");
                }
            }
        }

        public ObservableCollection<YieldTsCurveData> YieldTsCurveData_
        {
            get { return yieldTsCurveData_; }
            set
            {
                if (yieldTsCurveData_ != value)
                {
                    yieldTsCurveData_ = value;
                    RaisePropertyChanged("YieldTsCurveData_");
                }
            }
        }

        public _Interpolation1D YieldTsCurve_Interpolation_
        {
            get { return yieldTsCurve_Interpolation_; }
            set
            {
                if (yieldTsCurve_Interpolation_ != value)
                {
                    yieldTsCurve_Interpolation_ = value;
                    RaisePropertyChanged("YieldTsCurve_Interpolation_");
                }
            }
        }

        public _Extrapolation1D YieldTsCurve_Extrapolation_
        {
            get { return yieldTsCurve_Extrapolation_; }
            set
            {
                if (yieldTsCurve_Extrapolation_ != value)
                {
                    yieldTsCurve_Extrapolation_ = value;
                    RaisePropertyChanged("YieldTsCurve_Extrapolation_");
                }
            }
        }

        public YieldCurveVariable YieldTsCurve_Ref_
        {
            get { return yieldTsCurve_Ref_; }
            set
            {
                if (yieldTsCurve_Ref_ != value)
                {
                    yieldTsCurve_Ref_ = value;
                    RaisePropertyChanged("YieldTsCurve_Ref_");
                }
            }
        }
        #endregion

        /// <summary>
        /// Each row is copied, so later edits here do not change the caller's rows.
        /// </summary>
        public void setCurveData(ObservableCollection<YieldTsCurveData> data)
        {
            // The snapshot is taken before Clear, so passing this curve's own YieldTsCurveData_
            // still works; otherwise clearing would empty the source.
            List<YieldTsCurveData> source = data.ToList();
            yieldTsCurveData_.Clear();
            foreach (YieldTsCurveData yData in source)
            {
                yieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = yData.Tenor_, Rate_ = yData.Rate_, ShockedRate_ = yData.ShockedRate_ });
            }
        }

        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            yieldTsCurveData_.Clear();
            // The reference is reset to a placeholder named "NULL" on every load. A curve without
            // a used reference therefore writes REF=NULL rather than None, and build_contents
            // keeps its IsRefUsing_ flag as read.
            YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "NULL" };
            // The tenor and value keys are required even when a reference will replace them,
            // because a missing dictionary key throws KeyNotFoundException.
            List<string> tenors = KeyMap[Name_ + "_CURVE_TENOR"].parsingValue_list();
            List<double> rates = KeyMap[Name_ + "_CURVE_VALUE"].parsingValue_list_toDouble();
            // When the key is absent, interpolation defaults to Linear and extrapolation to Flat.
            _Interpolation1D interpolation = KeyMap.ContainsKey(Name_ + "_CURVE_INTERPOLATION")
                ? KeyMap[Name_ + "_CURVE_INTERPOLATION"].ToEnum<_Interpolation1D>() : _Interpolation1D.Linear;
            _Extrapolation1D extrapolation = KeyMap.ContainsKey(Name_ + "_CURVE_EXTRAPOLATION")
                ? KeyMap[Name_ + "_CURVE_EXTRAPOLATION"].ToEnum<_Extrapolation1D>() : _Extrapolation1D.Flat;

            // The REF curve owned by a YieldCurveVariable never reads or uses reference keys.
            if (Name_ != "REF")
            {
                string ref_name = KeyMap.ContainsKey(Name_ + "_CURVE_REF") ? KeyMap[Name_ + "_CURVE_REF"].Value_ : "NULL";
                IsRefUsing_ = KeyMap.ContainsKey(Name_ + "_CURVE_REF_USING") ? KeyMap[Name_ + "_CURVE_REF_USING"].ToBool() : false;
                // Variables are matched on their exact Name_, so the comparison is case-sensitive.
                List<Variable> listVars = curveVariables_.Where(curve => curve.Name_ == ref_name).ToList();
                // For example, REF_USING=TRUE with REF=USD_OIS and no variable of that name throws
                // here, after the rows have already been cleared.
                if (listVars.Count == 0 && IsRefUsing_ == true)
                    throw new Exception("ref curve variable doesn't exist : " + ref_name);
                if (ref_name != "NULL" && IsRefUsing_ == true)
                {
                    // The first variable with that name is taken.
                    YieldTsCurve_Ref_ = listVars[0] as YieldCurveVariable;
                    YieldTsCurve refCurve = YieldTsCurve_Ref_.YieldTsCurve_;
                    // The referenced curve's unshocked Rate_ values and its methods are copied at
                    // this moment. Later edits to that curve do not flow into this one.
                    tenors = refCurve.YieldTsCurveData_.Select(data => data.Tenor_).ToList();
                    rates = refCurve.YieldTsCurveData_.Select(data => data.Rate_).ToList();
                    interpolation = refCurve.YieldTsCurve_Interpolation_;
                    extrapolation = refCurve.YieldTsCurve_Extrapolation_;
                }
            }
            yieldTsCurve_Interpolation_ = interpolation;
            yieldTsCurve_Extrapolation_ = extrapolation;
            // Rows follow tenors.Count and index rates, so rates needs at least as many entries as
            // there are tenors. For example, 1Y,2Y,5Y with 0.01,0.015,0.02 give three rows.
            for (int iTerm = 0; iTerm < tenors.Count; iTerm++)
            {
                yieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = tenors[iTerm], Rate_ = rates[iTerm] });
            }
        }

        public override string build_contents(BuildError buildError)
        {
            // An empty curve is written with empty lists: a calibration's discount curve stays empty
            // for the models that have no fitting curve to share.
            StringBuilder sb = new StringBuilder();
            var tenors = yieldTsCurveData_.Select(data => data.Tenor_).ToList();
            // Rate_ is written, not ShockedRate_, so shocked values never enter these lines.
            var rates = yieldTsCurveData_.Select(data => data.Rate_.ToString()).ToList();
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_TENOR", tenors));
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_VALUE", rates));
            if (Name_ != "REF")
            {
                // A curve never given a reference (a calibration discount curve) has none.
                string refName = yieldTsCurve_Ref_ == null ? "None" : yieldTsCurve_Ref_.Name_;
                sb.AppendLine(Name_ + "_CURVE_REF=" + refName + ";");
                // "None" in any letter case turns reference use off, and the flag stays off on
                // this object after writing. For example, a reference named "None" with the flag
                // set writes REF=None; and REF_USING=FALSE;.
                if (refName.ToUpper() == "NONE") IsRefUsing_ = false;
                sb.AppendLine(Name_ + "_CURVE_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            }
            // Enum names are written in upper case, for example Linear becomes LINEAR.
            sb.AppendLine(Name_ + "_CURVE_INTERPOLATION=" + yieldTsCurve_Interpolation_.ToString().ToUpper() + ";");
            sb.AppendLine(Name_ + "_CURVE_EXTRAPOLATION=" + yieldTsCurve_Extrapolation_.ToString().ToUpper() + ";");
            return sb.ToString();
        }

        public override Control view()
        {
            YieldTsCurveView view = new YieldTsCurveView();
            view.read_curve(this);
            return view;
        }

        /// <summary>
        /// "None" first, then the scenario's YIELDCURVE variables; the current reference is kept.
        /// </summary>
        public void refresh_curve_variable()
        {
            // The reference is captured before the list is cleared and then written straight back
            // to the field without a notification. A reset of YieldTsCurve_Ref_ while the list is
            // empty therefore does not survive the refresh.
            YieldCurveVariable current = yieldTsCurve_Ref_;
            curveVariables_.Clear();
            // A fresh placeholder is created on each refresh. Choosing it makes build_contents
            // write REF=None and turn reference use off.
            curveVariables_.Add(new YieldCurveVariable() { Name_ = "None" });
            foreach (Variable var in VariablesSection_.get_variables())
            {
                if (var.type() == "YIELDCURVE")
                    curveVariables_.Add(var);
            }
            yieldTsCurve_Ref_ = current;
        }

        /// <summary>
        /// The current rows go to make_new_data as tenor and rate pairs, and the returned pair is
        /// wrapped in a new row. That row is returned, not added, and its ShockedRate_ stays 0.
        /// </summary>
        public override object get_new_data()
        {
            var curveData = new List<KeyValuePair<string, double>>();
            foreach (var data in yieldTsCurveData_)
            {
                curveData.Add(new KeyValuePair<string, double>(data.Tenor_, data.Rate_));
            }
            YieldTsCurveData newData = new YieldTsCurveData();
            var newPair = make_new_data(curveData);
            newData.Tenor_ = newPair.Key;
            newData.Rate_ = newPair.Value;
            return newData;
        }

        /// <summary>
        /// The curve on AnayticValueGridNum_ points up to maxYear through the native interpolation
        /// module, as FxTsCurve draws; without the module only the curve's own points.
        /// </summary>
        public override List<DataPoint> get_graph(double maxYear)
        {
            List<DataPoint> list = new List<DataPoint>();

            JObject jData = new JObject();
            JObject jParameter = new JObject();

            jData["method"] = ("interpolation");
            // VariablesSection_.Parent_ must be a ScenarioInfo, because its reference date is sent
            // as yyyyMMdd text.
            ScenarioInfo scenarioInfo = VariablesSection_.Parent_ as ScenarioInfo;
            jParameter["ref_date"] = (scenarioInfo.enviromentSection().getReferenceDate().ToString("yyyyMMdd"));
            jParameter["interpolateID"] = yieldTsCurve_Interpolation_.ToString().ToUpper();
            JArray x_values = new JArray();
            JArray y_values = new JArray();
            foreach (var item in yieldTsCurveData_)
            {
                // Each tenor text is parsed into a QLNet Period and converted to a time fraction
                // for the x axis. This parsing is outside the try, so a bad tenor is not caught
                // below.
                Period period = new Period(item.Tenor_);
                x_values.Add(period.ToTimeFrac());
                y_values.Add(item.Rate_);
            }
            jParameter["x_values"] = x_values;
            jParameter["y_values"] = y_values;
            jParameter["extrapolate_max_x"] = maxYear;
            jParameter["extrapolateID"] = "Flat";
            jParameter["x_grid_num"] = SystemVariable.AnayticValueGridNum_;
            jParameter["x_grid"] = "100";
            jData["parameter"] = jParameter;
            jData["result"] = new JObject();

            // Any exception from the module call or from reading its result falls back to the raw
            // points. A warning is added, and an empty curve then gives an empty list.
            try
            {
                JObject jObject = XenNetDLL.TsCurve.curve_interpolation(jData);
                JArray jArrayX = (JArray)jObject["x_values"];
                JArray jArrayY = (JArray)jObject["y_values"];

                // X and Y are paired by index, which takes the module's y_values to be at least as
                // long as its x_values.
                for (int i = 0; i < jArrayX.Count; i++)
                {
                    list.Add(new DataPoint((double)jArrayX[i], (double)jArrayY[i]));
                }
            }
            catch (Exception)
            {
                MainWindow.OutputViewModel_.addWarning("Interpolation module doesn't exist");
                foreach (var item in yieldTsCurveData_)
                {
                    Period period = new Period(item.Tenor_);
                    list.Add(new DataPoint(period.ToTimeFrac(), item.Rate_));
                }
            }

            return list;
        }

        /// <summary>
        /// Takes the selected date of a market CurveData; anything else leaves the curve empty.
        /// </summary>
        public override void setMarketData(Object data)
        {
            CurveData curve = data as CurveData;
            yieldTsCurveData_.Clear();
            if (curve != null)
            {
                CurveData.ThisData pData = curve.SelectedData_ as CurveData.ThisData;
                if (pData != null)
                {
                    // Values_ is indexed by tenor position, so it must have at least as many
                    // entries as there are tenors. Unlike YieldCurveVariable.setMarketData, no
                    // shock is applied here.
                    for (int i = 0; i < curve.Tenors_.Count; i++)
                    {
                        yieldTsCurveData_.Add(new YieldTsCurveData() { Tenor_ = curve.Tenors_[i], Rate_ = pData.Values_[i] });
                    }
                }
            }
        }

        /// <summary>
        /// {"interpolation","extrapolation","values":[{"tenor","value"}]}, as VolTsCurve writes.
        /// </summary>
        public override JObject ToJObject()
        {
            // Enum names keep their own case here, unlike the upper case used in build_contents,
            // and only Rate_ is written. For example:
            // {"interpolation":"Linear","extrapolation":"Flat","values":[{"tenor":"1Y","value":0.02}]}.
            var jObj = new JObject();
            jObj["interpolation"] = yieldTsCurve_Interpolation_.ToString();
            jObj["extrapolation"] = yieldTsCurve_Extrapolation_.ToString();
            JArray jArray = new JArray();
            foreach (YieldTsCurveData data in yieldTsCurveData_)
            {
                JObject jData = new JObject();
                jData["tenor"] = data.Tenor_;
                jData["value"] = data.Rate_;
                jArray.Add(jData);
            }
            jObj["values"] = jArray;
            return jObj;
        }
    }
}
