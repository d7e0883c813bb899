/*
 * Holds a volatility surface as a tenor list plus one row per strike, filled from a market-data
 * JSON object, from the input file's keys, or by copying a referenced surface variable, and
 * written back as keys. editor_build resolves a reference against VolSurfaceVariables_, so
 * refresh_curve_variable, which needs VariablesSection_ set, has to fill that list first;
 * otherwise a used reference is not found and editor_build throws. build_contents writes the rows
 * back as strike and value keys in the same order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Volatility surface by tenor (columns) and strike (rows), the SIGMA input of the local
    /// volatility models. It is written as NAME_SURFACE_TENOR=1Y|2Y|;, NAME_SURFACE_STRIKE=...;,
    /// NAME_SURFACE_VALUE=(row|row,...); (one row per strike) and the _SURFACE_REF keys. The
    /// JSON form, read from market-data files, is
    /// {"tenors":["1Y",...],"values":[{"strike":100,"vols":[0.2,...]},...]}.
    /// </summary>
    public class VolTsSurface : INotifyPropertyChanged, IBuildContents, IView
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Backing field of VolTsSurface_Ref_; it starts as a "None" placeholder, so build_contents
        /// can read its Name_ before any reference is chosen.
        /// </summary>
        private VolSurfaceVariable volTsSurface_Ref_;

        public VolTsSurface()
        {
            Tenors_ = new List<string>();
            VolTsSurfaceData_ = new ObservableCollection<VolTsSurfaceData>();
            VolSurfaceVariables_ = new ObservableCollection<Variable>();
            // The placeholder is built with withSurface false, so it carries no surface of its
            // own.
            volTsSurface_Ref_ = new VolSurfaceVariable(false) { Name_ = "None" };
        }

        public string Name_ { get; set; }

        public List<string> Tenors_ { get; set; }

        public ObservableCollection<VolTsSurfaceData> VolTsSurfaceData_ { get; set; }

        public ObservableCollection<Variable> VolSurfaceVariables_ { get; set; }

        /// <summary>
        /// A plain property with no change notice; editor_build sets it from the file, and
        /// build_contents clears it when the reference is "None".
        /// </summary>
        public bool IsRefUsing_ { get; set; }

        public VariablesSection VariablesSection_ { get; set; }

        public VolSurfaceVariable VolTsSurface_Ref_
        {
            get { return volTsSurface_Ref_; }
            set
            {
                if (volTsSurface_Ref_ != value)
                {
                    volTsSurface_Ref_ = value;
                    RaisePropertyChanged("VolTsSurface_Ref_");
                }
            }
        }

        /// <summary>
        /// "None" first, then the scenario's VOLSURFACE variables; the current reference is kept.
        /// </summary>
        public void refresh_curve_variable()
        {
            // The reference is saved and put back through the field, so it ends as it was before
            // the rebuild and no change notice is raised for it.
            VolSurfaceVariable current = volTsSurface_Ref_;
            VolSurfaceVariables_.Clear();
            VolSurfaceVariables_.Add(new VolSurfaceVariable() { Name_ = "None" });
            foreach (Variable var in VariablesSection_.get_variables())
            {
                // Only variables whose type() is exactly "VOLSURFACE" are offered.
                if (var.type() == "VOLSURFACE")
                    VolSurfaceVariables_.Add(var);
            }
            volTsSurface_Ref_ = current;
        }

        /// <summary>
        /// Copies the tenors and every row, so later edits here do not change the source.
        /// </summary>
        public void setSurfaceData(VolTsSurface surface)
        {
            // Both snapshots are taken before clearing, so passing this same surface keeps its
            // data instead of emptying it.
            List<string> tenors = surface.Tenors_.ToList();
            List<VolTsSurfaceData> rows = surface.VolTsSurfaceData_.ToList();
            Tenors_.Clear();
            Tenors_.AddRange(tenors);
            VolTsSurfaceData_.Clear();
            foreach (VolTsSurfaceData row in rows)
            {
                VolTsSurfaceData newRow = new VolTsSurfaceData() { Strike_ = row.Strike_ };
                foreach (double v in row.Volatilities_)
                    newRow.Volatilities_.Add(v);
                VolTsSurfaceData_.Add(newRow);
            }
            // Tenors_ is a plain List that raises no notices of its own, so this notice is what
            // lets bindings on it read the new tenors.
            RaisePropertyChanged("Tenors_");
        }

        public void load_from_json(JObject json)
        {
            Tenors_.Clear();
            foreach (JToken tenor in (JArray)json["tenors"])
                Tenors_.Add((string)tenor);

            VolTsSurfaceData_.Clear();
            foreach (JToken row in (JArray)json["values"])
            {
                // For example, {"strike":100,"vols":[0.2,0.21]} gives a row with Strike_ 100 and
                // volatilities 0.2 and 0.21 under the first two tenors; the count of vols is not
                // compared with the count of tenors here.
                VolTsSurfaceData data = new VolTsSurfaceData() { Strike_ = (double)row["strike"] };
                foreach (JToken v in (JArray)row["vols"])
                    data.Volatilities_.Add((double)v);
                VolTsSurfaceData_.Add(data);
            }
            RaisePropertyChanged("Tenors_");
        }

        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // All three surface keys are read through the indexer before the reference is looked
            // at, so they must exist even when a reference replaces the data; a missing key throws
            // KeyNotFoundException.
            List<string> tenors = KeyMap[Name_ + "_SURFACE_TENOR"].parsingValue_list();
            List<double> strikes = KeyMap[Name_ + "_SURFACE_STRIKE"].parsingValue_list_toDouble();
            List<List<double>> values = KeyMap[Name_ + "_SURFACE_VALUE"].parsingValue_matrix_toDouble();
            string ref_name = KeyMap.ContainsKey(Name_ + "_SURFACE_REF") ? KeyMap[Name_ + "_SURFACE_REF"].Value_ : "NULL";
            IsRefUsing_ = KeyMap.ContainsKey(Name_ + "_SURFACE_REF_USING") ? KeyMap[Name_ + "_SURFACE_REF_USING"].ToBool() : false;

            // Even when unused, the named reference is kept as a fresh variable, so build_contents
            // writes the same name back.
            VolTsSurface_Ref_ = new VolSurfaceVariable() { Name_ = ref_name };
            List<Variable> listVars = VolSurfaceVariables_.Where(v => v.Name_ == ref_name).ToList();
            // A used reference must match a listed variable by exact name; a missing _SURFACE_REF
            // key gives "NULL", which also fails here unless a variable has that name.
            if (listVars.Count == 0 && IsRefUsing_ == true)
                throw new Exception("ref surface variable doesn't exist : " + ref_name);
            if (ref_name != "NULL" && IsRefUsing_ == true)
            {
                // The referenced variable's surface replaces the tenors, strikes and values read
                // from the file, and the method ends without using them.
                VolTsSurface_Ref_ = listVars[0] as VolSurfaceVariable;
                setSurfaceData(VolTsSurface_Ref_.VolTsSurface_);
                return;
            }

            Tenors_.Clear();
            Tenors_.AddRange(tenors);
            VolTsSurfaceData_.Clear();
            // For example, strikes [90, 100] with values [[0.20, 0.22], [0.18, 0.19]] give a row
            // for 90 holding 0.20 and 0.22 and a row for 100 holding 0.18 and 0.19; values needs
            // at least as many rows as there are strikes, or the index throws.
            for (int i = 0; i < strikes.Count; i++)
            {
                VolTsSurfaceData row = new VolTsSurfaceData() { Strike_ = strikes[i] };
                foreach (double v in values[i])
                    row.Volatilities_.Add(v);
                VolTsSurfaceData_.Add(row);
            }
        }

        public string build_contents(BuildError buildError)
        {
            // An empty surface cannot be written, so the build fails with the surface's name in
            // the message.
            if (VolTsSurfaceData_.Count == 0 || Tenors_.Count == 0)
                throw new Exception(Name_ + " : vol surface data is empty");

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_SURFACE_TENOR", Tenors_));
            // Strikes are taken in row order, so the i-th strike lines up with the i-th row of the
            // value matrix, the same pairing editor_build reads back.
            sb.AppendLine(InputKeyValue.MakeListStr(Name_ + "_SURFACE_STRIKE", VolTsSurfaceData_.Select(d => d.Strike_.ToString()).ToList()));
            sb.AppendLine(InputKeyValue.MakeMatrixStr(Name_ + "_SURFACE_VALUE", VolTsSurfaceData_.Select(d => d.Volatilities_.ToList()).ToList()) + ";");
            sb.AppendLine(Name_ + "_SURFACE_REF=" + VolTsSurface_Ref_.Name_ + ";");
            // Writing a "None" reference also switches IsRefUsing_ off on this object, so the flag
            // that is written and the flag that is kept agree.
            if (VolTsSurface_Ref_.Name_.ToUpper() == "NONE") IsRefUsing_ = false;
            sb.AppendLine(Name_ + "_SURFACE_REF_USING=" + IsRefUsing_.ToString().ToUpper() + ";");
            return sb.ToString();
        }

        public Control view()
        {
            // Each call makes a new view over this same surface object.
            VolTsSurfaceView v = new VolTsSurfaceView();
            v.read_surface(this);
            return v;
        }
    }
}
