/*
 * Holds a volatility term structure as an observable list of tenor/rate rows, along with its
 * interpolation, its extrapolation and an optional reference to another vol curve variable. The
 * rows are filled from a Name_-prefixed key map (editor_build), from market data (setMarketData,
 * setFittingCurve) or by copying another collection (setCurveData). They are written back out as
 * key lines (build_contents), as JSON (ToJObject) and as graph points. Every loader clears and
 * refills the collection created in the constructor, so the add, delete and clear row commands
 * keep working on the same list. editor_build looks a reference up by name only in
 * VolCurveVariables_, which refresh_curve_variable fills, so that list must be filled first or a
 * used reference fails.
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
    public class VolTsCurve : TsCurve, INotifyPropertyChanged
    {
        
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the handler into a local before the null check, so an unsubscribe between the
        /// check and the call cannot make the call hit null.
        /// </summary>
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
        public AddRowCommand<VolTsCurve,VolTsCurveData> VolTsCurve_AddRowCommand_ { get; set; }
        public DeleteRowCommand<VolTsCurve, VolTsCurveData> VolTsCurve_DeleteRowCommand_ { get; set; }
        public ClearRowCommand<VolTsCurve, VolTsCurveData> VolTsCurve_ClearRowCommand_ { get; set; }
        #endregion


        #region PropertyMember
        /// <summary>
        /// Candidate reference curves; after refresh_curve_variable the first entry is a "None"
        /// placeholder.
        /// </summary>
        ObservableCollection<Variable> volCurveVariables_ = null;
        ObservableCollection<VolTsCurveData> volTsCurveData_ = null;
        protected _Interpolation1D_Common volTsCurve_Interpolation_;
        protected _Extrapolation1D volTsCurve_Extrapolation_;
        /// <summary>
        /// editor_build sets this to a placeholder named "NULL" before it resolves anything, and
        /// build_contents dereferences it for every curve not named "REF", so it has to be set by
        /// then.
        /// </summary>
        protected VolCurveVariable volTsCurve_Ref_;
        #endregion

        #region Constructor
        public VolTsCurve()
            : base()
        {
            // The row list is created before the commands, so all three commands receive this same
            // instance.
            volTsCurveData_ = new ObservableCollection<VolTsCurveData>();
            volCurveVariables_ = new ObservableCollection<Variable>();
            VolTsCurve_AddRowCommand_ = new AddRowCommand<VolTsCurve, VolTsCurveData>(this, volTsCurveData_);
            VolTsCurve_DeleteRowCommand_ = new DeleteRowCommand<VolTsCurve, VolTsCurveData>(this, volTsCurveData_);
            VolTsCurve_ClearRowCommand_ = new ClearRowCommand<VolTsCurve, VolTsCurveData>(this, volTsCurveData_);
        }
        #endregion

        #region Properties
        /// <summary>
        /// When true for a curve not named "REF", editor_build takes tenors, rates, interpolation
        /// and extrapolation from the referenced curve instead of from the key map.
        /// </summary>
        public bool IsRefUsing_ { get; set; }
        public VariablesSection VariablesSection_ { get; set; }

        public ObservableCollection<Variable> VolCurveVariables_
        {
            get { return volCurveVariables_; }
            set
            {
                if (volCurveVariables_ != value)
                {
                    volCurveVariables_ = value;
                    RaisePropertyChanged("VolCurveVariables_");
                }
            }
        }
        public ObservableCollection<VolTsCurveData> VolTsCurveData_
        {
            get { return volTsCurveData_; }
            set
            {
                if (volTsCurveData_ != value)
                {
                    volTsCurveData_ = value;
                    RaisePropertyChanged("VolTsCurveData_");
                }
            }
        }
        public _Interpolation1D_Common VolTsCurve_Interpolation_
        {
            get
            { return volTsCurve_Interpolation_; }
            set
            {
                if (volTsCurve_Interpolation_ != value)
                {
                    volTsCurve_Interpolation_ = value;
                    RaisePropertyChanged("VolTsCurve_Interpolation_");
                }
            }
        }
        public _Extrapolation1D VolTsCurve_Extrapolation_
        {
            get
            { return volTsCurve_Extrapolation_; }
            set
            {
                if (volTsCurve_Extrapolation_ != value)
                {
                    volTsCurve_Extrapolation_ = value;
                    RaisePropertyChanged("VolTsCurve_Extrapolation_");
                }
            }
        }

        public VolCurveVariable VolTsCurve_Ref_
        {
            get
            { return volTsCurve_Ref_; }
            set
            {
                if (volTsCurve_Ref_ != value)
                {
                    volTsCurve_Ref_ = value;
                    RaisePropertyChanged("VolTsCurve_Ref_");
                }
            }
        }
        #endregion

        /// <summary>
        /// Pairs the tenors with data.Values_ by index, so Values_ needs at least as many entries
        /// as Tenors_; any extra values are ignored.
        /// </summary>
        public void setFittingCurve(CurveData curveData, CurveData.ThisData data)
        {
            volTsCurveData_.Clear();            
            for (int i=0; i< curveData.Tenors_.Count; i++)
            {                
                volTsCurveData_.Add(new VolTsCurveData() { Tenor_ = curveData.Tenors_[i]
                    , Rate_ = data.Values_[i] });                
            }
        }
        /// <summary>
        /// Builds a new row for each source row, so later edits here leave the source rows
        /// untouched; ShockedRate_ is copied as well, which the other loaders do not do.
        /// </summary>
        public void setCurveData(ObservableCollection<VolTsCurveData> data)
        {
            volTsCurveData_.Clear();
            foreach (VolTsCurveData vData in data)
            {
                VolTsCurveData newData = new VolTsCurveData();
                newData.Tenor_ = vData.Tenor_;
                newData.Rate_ = vData.Rate_;
                newData.ShockedRate_ = vData.ShockedRate_;
                volTsCurveData_.Add(newData);
            }
        }
        /// <summary>
        /// Keys are Name_ plus a suffix, e.g. a curve named X reads "X_CURVE_TENOR" and
        /// "X_CURVE_VALUE", and the indexer throws if either key is missing. Missing interpolation,
        /// extrapolation and ref keys get defaults written into KeyMap itself, so the caller's map
        /// is changed.
        /// </summary>
        public override void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {            
            volTsCurveData_.Clear();
            // A curve with no usable reference still ends up with a non-null Ref, which
            // build_contents needs.
            VolTsCurve_Ref_ = new VolCurveVariable() { Name_ = "NULL" };
            List<string> tenors = KeyMap[Name_ + "_CURVE_TENOR"].parsingValue_list();
            List<double> rates = KeyMap[Name_ + "_CURVE_VALUE"].parsingValue_list_toDouble();
            if(KeyMap.ContainsKey(Name_+"_CURVE_INTERPOLATION")==false)
                KeyMap[Name_ + "_CURVE_INTERPOLATION"] = new InputKeyValue() { KeyName_ = Name_+"_CURVE_INTERPOLATION", Value_ = "LINEAR" };
            _Interpolation1D_Common interpolation = KeyMap[Name_ + "_CURVE_INTERPOLATION"].ToEnum<_Interpolation1D_Common>();
            if (KeyMap.ContainsKey(Name_+ "_CURVE_EXTRAPOLATION") == false)
                KeyMap[Name_ + "_CURVE_EXTRAPOLATION"] = new InputKeyValue() { KeyName_ = Name_ + "_CURVE_EXTRAPOLATION", Value_ = "FLAT" };            
            _Extrapolation1D extrapolation = KeyMap[Name_ + "_CURVE_EXTRAPOLATION"].ToEnum<_Extrapolation1D>();

            List<Variable> listVars;
            // The curve named "REF" never takes a reference.
            if (Name_ != "REF")
            {
                if (KeyMap.ContainsKey(Name_+"_CURVE_REF") == false)
                    KeyMap[Name_ + "_CURVE_REF"] = new InputKeyValue(){ KeyName_ = Name_ + "_CURVE_REF", Value_ = "NULL" };
                if (KeyMap.ContainsKey(Name_ + "_CURVE_REF_USING") == false)
                    KeyMap[Name_ + "_CURVE_REF_USING"] = new InputKeyValue(){ KeyName_= Name_ + "_CURVE_REF_USING", Value_ = "FALSE" };
                string ref_name = KeyMap[Name_ + "_CURVE_REF"].Value_;
                IsRefUsing_ = KeyMap[Name_ + "_CURVE_REF_USING"].ToBool();
                listVars = volCurveVariables_.Where(curve => curve.Name_ == ref_name).ToList();
                // A missing reference is an error only when it is in use; otherwise the key-map
                // data stands.
                if (listVars.Count == 0 && IsRefUsing_ == true)
                    throw new Exception("ref curve variable doesn't exist : " + ref_name);
                // The reference supplies only tenors and rates, which become fresh rows below,
                // plus its interpolation and extrapolation.
                if (ref_name != "NULL" && IsRefUsing_ == true)
                {
                    VolTsCurve_Ref_ = listVars[0] as VolCurveVariable;
                    tenors = VolTsCurve_Ref_.VolTsCurve_.VolTsCurveData_.Select(data => data.Tenor_).ToList();
                    rates = VolTsCurve_Ref_.VolTsCurve_.VolTsCurveData_.Select(data => data.Rate_).ToList();
                    interpolation = volTsCurve_Ref_.VolTsCurve_.VolTsCurve_Interpolation_;
                    extrapolation = volTsCurve_Ref_.VolTsCurve_.VolTsCurve_Extrapolation_;
                }
            }                  
            // These assign the fields directly, so no PropertyChanged is raised for interpolation
            // or extrapolation.
            volTsCurve_Interpolation_ = interpolation;
            volTsCurve_Extrapolation_ = extrapolation;
            // Rates are taken by tenor position, so fewer rates than tenors throws
            // ArgumentOutOfRangeException, while extra rates are ignored.
            for (int iTerm = 0; iTerm < tenors.Count; iTerm++)
            {
                volTsCurveData_.Add(new VolTsCurveData() { Tenor_=tenors[iTerm],Rate_= rates[iTerm] });
            }
        }
        /// <summary>
        /// Writes the key lines that editor_build reads back. An empty row list throws, using
        /// LabelName_ in the message.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            if (volTsCurveData_.Count == 0)
                throw new Exception(LabelName_ + " : vol curve data is empty");
            var tenors = volTsCurveData_.Select(data => data.Tenor_).ToList();
            // double.ToString() follows the current culture's number format.
            var rates = volTsCurveData_.Select(data => data.Rate_.ToString()).ToList();
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_TENOR",tenors));
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_CURVE_VALUE", rates));
            if (Name_ != "REF")
            {
                sb.AppendLine(Name_ + "_CURVE_REF=" + volTsCurve_Ref_.Name_+";");
                // A reference named "None" in any letter case, such as the placeholder from
                // refresh_curve_variable, forces IsRefUsing_ to false before the flag is written,
                // so the output never claims to use it.
                if (volTsCurve_Ref_.Name_.ToUpper() == "NONE") IsRefUsing_ = false;
                sb.AppendLine(Name_ + "_CURVE_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            }
            // Enum names are upper-cased, in the same form as the "LINEAR" and "FLAT" defaults
            // that editor_build inserts.
            sb.AppendLine(Name_ + "_CURVE_INTERPOLATION=" + volTsCurve_Interpolation_.ToString().ToUpper() + ";");
            sb.AppendLine(Name_ + "_CURVE_EXTRAPOLATION=" + volTsCurve_Extrapolation_.ToString().ToUpper() + ";");
            return sb.ToString();
        }
        /// <summary>
        /// Each call builds a new view and loads it from this curve.
        /// </summary>
        public override Control view()
        {
            VolTsCurveView vTsView = new VolTsCurveView();
            vTsView.read_curve(this);
            return vTsView;
        }        
        /// <summary>
        /// Rebuilds the candidate list from VariablesSection_, which must be set. It puts "None"
        /// first and then each variable whose type() is "VOLCURVE". The current reference is saved
        /// beforehand and written back to the field afterwards, without raising PropertyChanged.
        /// </summary>
        public void refresh_curve_variable()
        {
            VolCurveVariable volCurveVar = volTsCurve_Ref_;
            volCurveVariables_.Clear();
            volCurveVariables_.Add(new VolCurveVariable() { Name_ = "None" });
            foreach(Variable var in VariablesSection_.get_variables())
            {
                if (var.type() == "VOLCURVE")
                    volCurveVariables_.Add(var);
            }            
            volTsCurve_Ref_ = volCurveVar;
        }
        /// <summary>
        /// Hands the current rows to make_new_data as tenor/rate pairs and wraps the pair it
        /// returns in a new row; the row is returned and not added here.
        /// </summary>
        public override object get_new_data()
        {
            var curveData = new List<KeyValuePair<string, double>>();
            foreach (var data in volTsCurveData_)
            {
                curveData.Add(new KeyValuePair<string, double>(data.Tenor_,data.Rate_));
            }
            VolTsCurveData newData = new VolTsCurveData();
            var newPair = make_new_data(curveData);
            newData.Tenor_ = newPair.Key;
            newData.Rate_ = newPair.Value;
            return newData;
        }
        /// <summary>
        /// Each tenor string must parse as a Period, e.g. "1Y"; x is its ToTimeFrac value and y the
        /// rate, in row order.
        /// </summary>
        public override List<DataPoint> get_graph(double maxYear)
        {
            List<DataPoint> points = new List<DataPoint>();
            foreach (VolTsCurveData data in VolTsCurveData_)
            {
                Period p = new Period(data.Tenor_);
                points.Add(new DataPoint(p.ToTimeFrac(), data.Rate_));
            }
            return points;
        }
        public override void setMarketData(Object data)
        {
            CurveData dVol = data as CurveData;
            // Clearing first means input that is not CurveData, or that has no selected ThisData,
            // leaves the curve empty.
            volTsCurveData_.Clear();
            if (dVol != null)
            {
                CurveData.ThisData pData = dVol.SelectedData_ as CurveData.ThisData;
                if (pData != null)
                {
                    for (int i = 0; i < dVol.Tenors_.Count; i++)
                    {
                        volTsCurveData_.Add(new VolTsCurveData() { Tenor_ = dVol.Tenors_[i],
                            Rate_ = pData.Values_[i] });
                    }
                }
            }
        }

        /// <summary>
        /// Produces, e.g.,
        /// {"interpolation":"Linear","extrapolation":"Flat","values":[{"tenor":"1Y","value":0.2}]};
        /// unlike build_contents, the enum names are not upper-cased.
        /// </summary>
        public override JObject ToJObject()
        {
            var jObj = new JObject();
            jObj["interpolation"] = volTsCurve_Interpolation_.ToString();
            jObj["extrapolation"] = volTsCurve_Extrapolation_.ToString();
            List<string> tenors = volTsCurveData_.Select(data => data.Tenor_).ToList();
            List<double> rates = volTsCurveData_.Select(data => data.Rate_).ToList();
            JArray jArray = new JArray();
            for (int iTerm=0; iTerm<tenors.Count; iTerm++)
            {
                JObject jData = new JObject();
                jData["tenor"] = tenors[iTerm];
                jData["value"] = rates[iTerm];
                jArray.Add(jData);
            }
            jObj["values"] = jArray;

            return jObj;
        }

    }
}
