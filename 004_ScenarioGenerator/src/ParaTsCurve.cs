/*
 * Holds a model parameter that varies by tenor, edits it in a grid and writes it back as key text.
 * editor_build reads the keys into rows; when a reference is in use, it takes the rows from a
 * PARACURVE variable's yield curve instead. build_contents writes the rows and settings back as
 * keys, and ToJObject and get_graph give the same rows as JSON and plot points.
 * paraCurveVariables_ must already hold the candidate variables before editor_build resolves a
 * reference name. refresh_curve_variable, which fills it, needs VariablesSection_ set.
 */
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
    /// Piecewise model parameter by tenor (the alpha and sigma curves of HW1F and BK1F). It is
    /// written with the curve keys NAME_CURVE_TENOR, _VALUE, _INTERPOLATION, _EXTRAPOLATION, _REF
    /// and _REF_USING; a reference is a PARACURVE variable.
    /// </summary>
    public class ParaTsCurve : TsCurve, INotifyPropertyChanged
    {
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// The row commands are bound to the collection made in the constructor; assigning
        /// ParaTsCurveData_ a new collection does not rebind them.
        /// </summary>
        public AddRowCommand<ParaTsCurve, ParaTsCurveData> ParaTsCurve_AddRowCommand_ { get; set; }
        public DeleteRowCommand<ParaTsCurve, ParaTsCurveData> ParaTsCurve_DeleteRowCommand_ { get; set; }
        public ClearRowCommand<ParaTsCurve, ParaTsCurveData> ParaTsCurve_ClearRowCommand_ { get; set; }
        #endregion

        /// <summary>
        /// Candidate references: a "None" placeholder followed by the scenario's PARACURVE
        /// variables, filled by refresh_curve_variable.
        /// </summary>
        ObservableCollection<Variable> paraCurveVariables_ = null;
        ObservableCollection<ParaTsCurveData> paraTsCurveData_ = null;
        /// <summary>
        /// editor_build and refresh_curve_variable set these fields directly, so the matching
        /// properties raise no change notice then.
        /// </summary>
        protected _Interpolation1D_Parameter paraTsCurve_Interpolation_;
        protected _Extrapolation1D_Parameter paraTsCurve_Extrapolation_;
        protected ParaCurveVariable paraTsCurve_Ref_;

        public ParaTsCurve()
            : base()
        {
            paraTsCurveData_ = new ObservableCollection<ParaTsCurveData>();
            paraCurveVariables_ = new ObservableCollection<Variable>();
            ParaTsCurve_AddRowCommand_ = new AddRowCommand<ParaTsCurve, ParaTsCurveData>(this, paraTsCurveData_);
            ParaTsCurve_DeleteRowCommand_ = new DeleteRowCommand<ParaTsCurve, ParaTsCurveData>(this, paraTsCurveData_);
            ParaTsCurve_ClearRowCommand_ = new ClearRowCommand<ParaTsCurve, ParaTsCurveData>(this, paraTsCurveData_);
        }

        /// <summary>
        /// No change notice is raised; build_contents sets it to false when the reference is named
        /// None.
        /// </summary>
        public bool IsRefUsing_ { get; set; }
        public VariablesSection VariablesSection_ { get; set; }

        public ObservableCollection<Variable> ParaCurveVariables_
        {
            get { return paraCurveVariables_; }
            set
            {
                if (paraCurveVariables_ != value)
                {
                    paraCurveVariables_ = value;
                    RaisePropertyChanged("ParaCurveVariables_");
                }
            }
        }

        public ObservableCollection<ParaTsCurveData> ParaTsCurveData_
        {
            get { return paraTsCurveData_; }
            set
            {
                if (paraTsCurveData_ != value)
                {
                    paraTsCurveData_ = value;
                    RaisePropertyChanged("ParaTsCurveData_");
                }
            }
        }

        public _Interpolation1D_Parameter ParaTsCurve_Interpolation_
        {
            get { return paraTsCurve_Interpolation_; }
            set
            {
                if (paraTsCurve_Interpolation_ != value)
                {
                    paraTsCurve_Interpolation_ = value;
                    RaisePropertyChanged("ParaTsCurve_Interpolation_");
                }
            }
        }

        public _Extrapolation1D_Parameter ParaTsCurve_Extrapolation_
        {
            get { return paraTsCurve_Extrapolation_; }
            set
            {
                if (paraTsCurve_Extrapolation_ != value)
                {
                    paraTsCurve_Extrapolation_ = value;
                    RaisePropertyChanged("ParaTsCurve_Extrapolation_");
                }
            }
        }

        public ParaCurveVariable ParaTsCurve_Ref_
        {
            get { return paraTsCurve_Ref_; }
            set
            {
                if (paraTsCurve_Ref_ != value)
                {
                    paraTsCurve_Ref_ = value;
                    RaisePropertyChanged("ParaTsCurve_Ref_");
                }
            }
        }

        /// <summary>
        /// Each row is copied, so later edits here do not change the caller's rows.
        /// </summary>
        public void setParaData(ObservableCollection<ParaTsCurveData> data)
        {
            // Taking a snapshot first lets data be this curve's own collection; otherwise Clear
            // would empty the list being read.
            List<ParaTsCurveData> source = data.ToList();
            paraTsCurveData_.Clear();
            foreach (ParaTsCurveData pData in source)
            {
                paraTsCurveData_.Add(new ParaTsCurveData() { Tenor_ = pData.Tenor_, Rate_ = pData.Rate_, ShockedRate_ = pData.ShockedRate_ });
            }
        }

        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // Starting from a "NULL" reference gives build_contents a non-null ParaTsCurve_Ref_
            // when no reference is resolved.
            paraTsCurveData_.Clear();
            ParaTsCurve_Ref_ = new ParaCurveVariable() { Name_ = "NULL" };
            // TENOR and VALUE are required, and the dictionary indexer throws if either is
            // missing. Interpolation and extrapolation default to Linear and Flat.
            List<string> tenors = KeyMap[Name_ + "_CURVE_TENOR"].parsingValue_list();
            List<double> rates = KeyMap[Name_ + "_CURVE_VALUE"].parsingValue_list_toDouble();
            _Interpolation1D_Parameter interpolation = KeyMap.ContainsKey(Name_ + "_CURVE_INTERPOLATION")
                ? KeyMap[Name_ + "_CURVE_INTERPOLATION"].ToEnum<_Interpolation1D_Parameter>() : _Interpolation1D_Parameter.Linear;
            _Extrapolation1D_Parameter extrapolation = KeyMap.ContainsKey(Name_ + "_CURVE_EXTRAPOLATION")
                ? KeyMap[Name_ + "_CURVE_EXTRAPOLATION"].ToEnum<_Extrapolation1D_Parameter>() : _Extrapolation1D_Parameter.Flat;

            string ref_name = KeyMap.ContainsKey(Name_ + "_CURVE_REF") ? KeyMap[Name_ + "_CURVE_REF"].Value_ : "NULL";
            IsRefUsing_ = KeyMap.ContainsKey(Name_ + "_CURVE_REF_USING") ? KeyMap[Name_ + "_CURVE_REF_USING"].ToBool() : false;
            // Matching is by exact name against paraCurveVariables_, so that list must be filled
            // before this runs.
            List<Variable> listVars = paraCurveVariables_.Where(curve => curve.Name_ == ref_name).ToList();
            // Example: REF_USING=TRUE with a REF name that is not in the list throws. With
            // REF_USING false, the name is ignored and the keyed rows are used.
            if (listVars.Count == 0 && IsRefUsing_ == true)
                throw new Exception("ref curve variable doesn't exist : " + ref_name);
            // With a reference in use, the variable's yield curve rows replace the keyed tenors
            // and values.
            if (ref_name != "NULL" && IsRefUsing_ == true)
            {
                ParaTsCurve_Ref_ = listVars[0] as ParaCurveVariable;
                tenors = ParaTsCurve_Ref_.YieldTsCurve_.YieldTsCurveData_.Select(data => data.Tenor_).ToList();
                rates = ParaTsCurve_Ref_.YieldTsCurve_.YieldTsCurveData_.Select(data => data.Rate_).ToList();
            }

            // Assigned to the fields, so no change notice is raised for the new settings.
            paraTsCurve_Interpolation_ = interpolation;
            paraTsCurve_Extrapolation_ = extrapolation;
            // Tenors and rates pair by index. A VALUE list shorter than TENOR throws out of range,
            // and extra values are dropped.
            for (int iTerm = 0; iTerm < tenors.Count; iTerm++)
            {
                paraTsCurveData_.Add(new ParaTsCurveData() { Tenor_ = tenors[iTerm], Rate_ = rates[iTerm] });
            }
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            // An empty grid stops the build, with the curve's label in the message.
            if (paraTsCurveData_.Count == 0)
                throw new Exception(LabelName_ + " : parameter curve data is empty");
            var tenors = paraTsCurveData_.Select(data => data.Tenor_).ToList();
            var rates = paraTsCurveData_.Select(data => data.Rate_.ToString()).ToList();
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_TENOR", tenors));
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_VALUE", rates));
            // The reference name is written even when it is not in use; editor_build reads it back
            // whatever REF_USING says.
            sb.AppendLine(Name_ + "_CURVE_REF=" + paraTsCurve_Ref_.Name_ + ";");
            // Choosing the None placeholder turns the reference off, and IsRefUsing_ stays false
            // after the build.
            if (paraTsCurve_Ref_.Name_.ToUpper() == "NONE") IsRefUsing_ = false;
            sb.AppendLine(Name_ + "_CURVE_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            // Enum names are upper-cased, so Linear is written as LINEAR.
            sb.AppendLine(Name_ + "_CURVE_INTERPOLATION=" + paraTsCurve_Interpolation_.ToString().ToUpper() + ";");
            sb.AppendLine(Name_ + "_CURVE_EXTRAPOLATION=" + paraTsCurve_Extrapolation_.ToString().ToUpper() + ";");
            return sb.ToString();
        }

        public override Control view()
        {
            ParaTsCurveView view = new ParaTsCurveView();
            view.read_curve(this);
            return view;
        }

        /// <summary>
        /// "None" first, then the scenario's PARACURVE variables; the current reference is kept.
        /// </summary>
        public void refresh_curve_variable()
        {
            // Saving the reference and writing it back after the rebuild keeps the chosen
            // reference if anything sets the property while the list is empty.
            ParaCurveVariable current = paraTsCurve_Ref_;
            paraCurveVariables_.Clear();
            paraCurveVariables_.Add(new ParaCurveVariable() { Name_ = "None" });
            // VariablesSection_ must be set before this is called.
            foreach (Variable var in VariablesSection_.get_variables())
            {
                // Only variables whose type() is exactly "PARACURVE" are offered.
                if (var.type() == "PARACURVE")
                    paraCurveVariables_.Add(var);
            }
            paraTsCurve_Ref_ = current;
        }

        public override object get_new_data()
        {
            // The rows go to the base class's make_new_data as tenor/value pairs in grid order.
            // Its result becomes the new row, which is returned, not added.
            var curveData = new List<KeyValuePair<string, double>>();
            foreach (var data in paraTsCurveData_)
            {
                curveData.Add(new KeyValuePair<string, double>(data.Tenor_, data.Rate_));
            }
            ParaTsCurveData newData = new ParaTsCurveData();
            var newPair = make_new_data(curveData);
            newData.Tenor_ = newPair.Key;
            newData.Rate_ = newPair.Value;
            return newData;
        }

        /// <summary>
        /// The points in row order, tenors as year fractions.
        /// </summary>
        public override List<DataPoint> get_graph(double maxYear)
        {
            // maxYear does not cut the points; every row is plotted, so a 6M row of 0.03 becomes
            // (0.5, 0.03).
            List<DataPoint> points = new List<DataPoint>();
            foreach (ParaTsCurveData data in paraTsCurveData_)
            {
                // Period parses the tenor text, and ToTimeFrac turns it into years.
                Period p = new Period(data.Tenor_);
                points.Add(new DataPoint(p.ToTimeFrac(), data.Rate_));
            }
            return points;
        }

        /// <summary>
        /// Market data is not taken by parameter curves.
        /// </summary>
        public override void setMarketData(object data)
        {
        }

        /// <summary>
        /// {"interpolation","extrapolation","values":[{"tenor","value"}]}, as the other curves.
        /// </summary>
        public override JObject ToJObject()
        {
            var jObj = new JObject();
            // Enum names keep their case here, unlike the upper-cased key text.
            jObj["interpolation"] = paraTsCurve_Interpolation_.ToString();
            jObj["extrapolation"] = paraTsCurve_Extrapolation_.ToString();
            JArray jArray = new JArray();
            foreach (ParaTsCurveData data in paraTsCurveData_)
            {
                JObject jData = new JObject();
                jData["tenor"] = data.Tenor_;
                // Example: a row 1Y, 0.01 becomes {"tenor":"1Y","value":0.01}.
                jData["value"] = data.Rate_;
                jArray.Add(jData);
            }
            jObj["values"] = jArray;
            return jObj;
        }
    }
}
