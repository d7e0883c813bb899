/*
 * Holds an editable FX term-structure curve as a list of tenor/rate rows plus interpolation and
 * extrapolation choices, and moves it between an input key map, the key=value text produced by
 * build_contents, a JSON object and a plotted series. editor_build fills the rows from keys
 * prefixed with Name_, or, for a curve not named REF whose reference flag is on, copies rows and
 * methods from a referenced FX curve found in CurveVariables_. CurveVariables_ has to hold the
 * candidate curves, as refresh_curve_variable fills them, before editor_build can resolve a
 * reference by name. get_graph sends the rows to an external interpolation call and plots the raw
 * points if that call fails.
 */
using InsuranceHedge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxyPlot;
using QLNet;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Controls;
using XenNetDLL;

namespace ScenarioGenerator
{
    public class FxTsCurve : TsCurve, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public AddRowCommand<FxTsCurve, FxTsCurveData> FxTsCurve_AddRowCommand_ { get; set; }
        public DeleteRowCommand<FxTsCurve, FxTsCurveData> FxTsCurve_DeleteRowCommand_ { get; set; }
        public ClearRowCommand<FxTsCurve, FxTsCurveData> FxTsCurve_ClearRowCommand_ { get; set; }

        public FxTsCurve()
        {
            fxTsCurveData_ = new ObservableCollection<FxTsCurveData>();
            curveVariables_ = new ObservableCollection<Variable>();

            // The three commands hold this same collection instance, so the methods below refill
            // it in place with Clear and Add instead of assigning a new collection.
            FxTsCurve_AddRowCommand_ = new AddRowCommand<FxTsCurve, FxTsCurveData>(this, fxTsCurveData_);
            FxTsCurve_DeleteRowCommand_ = new DeleteRowCommand<FxTsCurve, FxTsCurveData>(this, fxTsCurveData_);
            FxTsCurve_ClearRowCommand_ = new ClearRowCommand<FxTsCurve, FxTsCurveData>(this, fxTsCurveData_);
        }

        /// <summary>
        /// Read from the _CURVE_REF_USING key in editor_build, and forced to false by
        /// build_contents when the reference is named None in any letter case.
        /// </summary>
        public bool IsRefUsing_ { get; set; }

        public VariablesSection VariablesSection_ { get; set; }

        /// <summary>
        /// Candidate reference curves: a "None" entry followed by every variable whose type() is
        /// FXCURVE, as built by refresh_curve_variable.
        /// </summary>
        private ObservableCollection<Variable> curveVariables_;
        public ObservableCollection<Variable> CurveVariables_
        {
            get { return curveVariables_; }
            set
            {
                // These setters raise PropertyChanged only when a different instance is assigned;
                // adding to or clearing the same collection is reported through the collection's
                // own change events instead.
                if (curveVariables_ != value)
                {
                    curveVariables_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        private ObservableCollection<FxTsCurveData> fxTsCurveData_;
        public ObservableCollection<FxTsCurveData> FxTsCurveData_
        {
            get { return fxTsCurveData_; }
            set
            {
                if (fxTsCurveData_ != value)
                {
                    fxTsCurveData_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        protected _Interpolation1D fxTsCurve_Interpolation_;
        public _Interpolation1D FxTsCurve_Interpolation_
        {
            get { return fxTsCurve_Interpolation_; }
            set
            {
                if (fxTsCurve_Interpolation_ != value)
                {
                    fxTsCurve_Interpolation_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        protected _Extrapolation1D fxTsCurve_Extrapolation_;
        public _Extrapolation1D FxTsCurve_Extrapolation_
        {
            get { return fxTsCurve_Extrapolation_; }
            set
            {
                if (fxTsCurve_Extrapolation_ != value)
                {
                    fxTsCurve_Extrapolation_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        protected FxCurveVariable fxTsCurve_Ref_;
        public FxCurveVariable FxTsCurve_Ref_
        {
            get { return fxTsCurve_Ref_; }
            set
            {
                if (fxTsCurve_Ref_ != value)
                {
                    fxTsCurve_Ref_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Replaces all rows with one per market tenor, pairing Tenors_[i] with Values_[i] by
        /// position, so Values_ needs at least as many entries as Tenors_; extra values are
        /// ignored.
        /// </summary>
        public void setFittingCurve(InsuranceHedge.MarketDataViewModel.CurveData curveData, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
            fxTsCurveData_.Clear();
            for (int i = 0; i < curveData.Tenors_.Count; i++)
            {
                FxTsCurveData TsCurveData = new FxTsCurveData();
                TsCurveData.Tenor_ = curveData.Tenors_[i];
                TsCurveData.Rate_ = data.Values_[i];
                fxTsCurveData_.Add(TsCurveData);
            }
        }

        /// <summary>
        /// The given row objects themselves are added, not copies, so edits to a row show up in
        /// both collections.
        /// </summary>
        public void setCurveData(ObservableCollection<FxTsCurveData> data)
        {
            fxTsCurveData_.Clear();
            foreach (var item in data)
            {
                fxTsCurveData_.Add(item);
            }
        }

        /// <summary>
        /// Every curve needs its tenor, value, interpolation and extrapolation keys, even when a
        /// reference later replaces them; for Name_ "FX1" they are FX1_CURVE_TENOR,
        /// FX1_CURVE_VALUE, FX1_CURVE_INTERPOLATION and FX1_CURVE_EXTRAPOLATION. Tenors and values
        /// pair by index, so the value list must be at least as long as the tenor list.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            fxTsCurveData_.Clear();
            // A placeholder reference named NULL is set first, so build_contents has a reference
            // to name when none is chosen.
            FxTsCurve_Ref_ = new FxCurveVariable() { Name_ = "NULL" };

            //CURVE DATA
            List<string> tenor = KeyMap[Name_ + "_CURVE_TENOR"].parsingValue_list();
            List<double> values = KeyMap[Name_ + "_CURVE_VALUE"].parsingValue_list_toDouble();
            _Interpolation1D interpolation1D = KeyMap[Name_ + "_CURVE_INTERPOLATION"].ToEnum<_Interpolation1D>();
            _Extrapolation1D extrapolation1D = KeyMap[Name_ + "_CURVE_EXTRAPOLATION"].ToEnum<_Extrapolation1D>();

            // A curve named exactly REF never follows another curve and has no reference keys.
            if (Name_ != "REF")
            {
                // Missing reference keys are added to the caller's map with the defaults NULL and
                // FALSE, so input lacking them loads as an unreferenced curve; the caller's
                // dictionary is changed by this.
                if (!KeyMap.ContainsKey(Name_ + "_CURVE_REF"))
                {
                    KeyMap[Name_ + "_CURVE_REF"] = new InputKeyValue
                    {
                        KeyName_ = Name_ + "_CURVE_REF",
                        Value_ = "NULL"
                    };
                }

                if (!KeyMap.ContainsKey(Name_ + "_CURVE_REF_USING"))
                {
                    KeyMap[Name_ + "_CURVE_REF_USING"] = new InputKeyValue
                    {
                        KeyName_ = Name_ + "_CURVE_REF_USING",
                        Value_ = "FALSE"
                    };
                }

                string ref_name = KeyMap[Name_ + "_CURVE_REF"].Value_;
                IsRefUsing_ = KeyMap[Name_ + "_CURVE_REF_USING"].ToBool();

                // Matching is exact and case-sensitive on Name_, and only the first match is used
                // below.
                var refs = curveVariables_.Where(curve => (curve.Name_ == ref_name)).ToList();
                // With the flag off, the name read is dropped and the reference stays the NULL
                // placeholder, which is what build_contents will then write.
                if (refs.Count == 0 && IsRefUsing_)
                {
                    throw new Exception("ref curve variable doesn't exist : " + ref_name);
                }

                // The None check ignores case. With a real reference, rows and both methods come
                // from the referenced curve's current state and override KeyMap: FX1 with
                // REF_USING TRUE and REF FX2 takes FX2's tenors and rates, so FX2 has to be built
                // first.
                if (ref_name.ToUpper() != "NONE" && IsRefUsing_)
                {
                    FxTsCurve_Ref_ = refs[0] as FxCurveVariable;
                    tenor = FxTsCurve_Ref_.FxTsCurve_.FxTsCurveData_.Select(data => data.Tenor_).ToList();
                    values = FxTsCurve_Ref_.FxTsCurve_.FxTsCurveData_.Select(data => data.Rate_).ToList();
                    interpolation1D = fxTsCurve_Ref_.FxTsCurve_.FxTsCurve_Interpolation_;
                    extrapolation1D = fxTsCurve_Ref_.FxTsCurve_.FxTsCurve_Extrapolation_;
                }
            }

            // Backing fields are set directly, so no PropertyChanged is raised for the two
            // methods.
            fxTsCurve_Interpolation_ = interpolation1D;
            fxTsCurve_Extrapolation_ = extrapolation1D;

            for (int i = 0; i < tenor.Count; i++)
            {
                fxTsCurveData_.Add(new FxTsCurveData { Tenor_ = tenor[i], Rate_ = values[i] });
            }
        }

        /// <summary>
        /// Writes the curve as KEY=VALUE; lines under the same key names editor_build reads; for a
        /// non-REF curve the reference must be set, as editor_build does.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder str = new StringBuilder();

            // Tenors are written as entered, as the other curves write them.
            List<string> tenor = fxTsCurveData_.Select(data => data.Tenor_).ToList();
            // Rates use double.ToString() with the current culture's default format.
            List<string> values = fxTsCurveData_.Select(data => data.Rate_.ToString()).ToList();
            str.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_TENOR", tenor));
            str.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_VALUE", values));
            if (Name_ != "REF")
            {
                str.AppendLine(Name_ + "_CURVE_REF=" + fxTsCurve_Ref_.Name_ + ";");
                // Writing a None reference also clears IsRefUsing_ on this object, so the output
                // never pairs a None reference with TRUE.
                if (fxTsCurve_Ref_.Name_.ToUpper() == "NONE")
                {
                    IsRefUsing_ = false;
                }
                str.AppendLine(Name_ + "_CURVE_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            }
            str.AppendLine(Name_ + "_CURVE_INTERPOLATION=" + fxTsCurve_Interpolation_.ToString().ToUpper() + ";");
            str.AppendLine(Name_ + "_CURVE_EXTRAPOLATION=" + fxTsCurve_Extrapolation_.ToString().ToUpper() + ";");

            return str.ToString();
        }

        public override Control view()
        {
            FxTsCurveView view = new FxTsCurveView();
            view.read_curve(this);
            return view;
        }

        /// <summary>
        /// Needs VariablesSection_ to be set. The current reference is held aside and written back
        /// to the field after the list is rebuilt, without raising PropertyChanged, so the
        /// referenced curve stays the same even if it is no longer listed.
        /// </summary>
        public void refresh_curve_variable()
        {
            FxCurveVariable fxCurveVariable = fxTsCurve_Ref_;

            curveVariables_.Clear();
            curveVariables_.Add(new FxCurveVariable() { Name_ = "None" });
            foreach (var curve in VariablesSection_.get_variables())
            {
                if (curve.type() == "FXCURVE")
                {
                    curveVariables_.Add(curve);
                }
            }

            fxTsCurve_Ref_ = fxCurveVariable;
        }

        /// <summary>
        /// Current rows go to make_new_data as tenor/rate pairs in row order; the pair it returns
        /// becomes a new FxTsCurveData that is not added to the collection here, which is left to
        /// the caller.
        /// </summary>
        public override object get_new_data()
        {
            List<KeyValuePair<string, double>> list = new List<KeyValuePair<string, double>>();
            foreach (var item in fxTsCurveData_)
            {
                list.Add(new KeyValuePair<string, double>(item.Tenor_, item.Rate_));
            }

            FxTsCurveData TsCurveData = new FxTsCurveData();
            KeyValuePair<string, double> kvp = make_new_data(list);
            TsCurveData.Tenor_ = kvp.Key;
            TsCurveData.Rate_ = kvp.Value;

            return TsCurveData;
        }

        /// <summary>
        /// The request carries the reference date as yyyyMMdd, the interpolation name upper-cased,
        /// x as each tenor's ToTimeFrac and y as its rate, with the grid extended to maxYear.
        /// Extrapolation is sent as Flat whatever FxTsCurve_Extrapolation_ holds.
        /// VariablesSection_.Parent_ is expected to be a ScenarioInfo, which supplies the reference
        /// date.
        /// </summary>
        public override List<DataPoint> get_graph(double maxYear)
        {
            List<DataPoint> list = new List<DataPoint>();

            JObject jData = new JObject();
            JObject jParameter = new JObject();

            jData["method"] = ("interpolation");
            ScenarioInfo scenarioInfo = VariablesSection_.Parent_ as ScenarioInfo;
            jParameter["ref_date"] = (scenarioInfo.enviromentSection().getReferenceDate().ToString("yyyyMMdd"));
            jParameter["interpolateID"] = fxTsCurve_Interpolation_.ToString().ToUpper();
            JArray x_values = new JArray();
            JArray y_values = new JArray();
            // Tenor strings are parsed here, outside the try, so a tenor that Period cannot parse
            // propagates instead of reaching the fallback below.
            foreach (var item in fxTsCurveData_)
            {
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

            try
            {
                // The result's x_values and y_values arrays are read pairwise by index, so
                // y_values must be at least as long as x_values.
                JObject jObject = XenNetDLL.TsCurve.curve_interpolation(jData);
                JArray jArrayX = (JArray)jObject["x_values"];
                JArray jArrayY = (JArray)jObject["y_values"];

                for (int i = 0; i < jArrayX.Count; i++)
                {
                    list.Add(new DataPoint((double)jArrayX[i], (double)jArrayY[i]));
                }
            }
            catch (Exception)
            {
                // Any exception from the call or from reading its result lands here; the plot then
                // shows only the input rows, without extension to maxYear.
                MainWindow.OutputViewModel_.addWarning("Interpolation module doesn't exist");
                foreach (var item in fxTsCurveData_)
                {
                    Period period = new Period(item.Tenor_);
                    list.Add(new DataPoint(period.ToTimeFrac(), item.Rate_));
                }
            }

            return list;
        }

        public override void setMarketData(object data)
        {
        }

        /// <summary>
        /// Enum names are written as declared, not upper-cased as in build_contents, and rows
        /// become an array of {tenor, value} objects in row order; the reference and its flag are
        /// not included.
        /// </summary>
        public override JObject ToJObject()
        {
            JObject jObject = new JObject();
            jObject["interpolation"] = fxTsCurve_Interpolation_.ToString();
            jObject["extrapolation"] = fxTsCurve_Extrapolation_.ToString();

            List<string> tenor = fxTsCurveData_.Select(data => data.Tenor_).ToList();
            List<double> values = fxTsCurveData_.Select(data => data.Rate_).ToList();

            JArray jValues = new JArray();
            for (int i = 0; i < tenor.Count; i++)
            {
                JObject jPair = new JObject();
                jPair["tenor"] = tenor[i];
                jPair["value"] = values[i];
                jValues.Add(jPair);
            }

            jObject["values"] = jValues;

            return jObject;
        }
    }
}
