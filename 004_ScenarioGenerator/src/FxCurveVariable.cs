/*
 * Models an FX term-structure curve as a scenario variable: it owns one curve of tenor/rate
 * points, a list of shock definitions, and the text round trip for both. The constructor creates
 * an empty curve named REF and seeds ShockDefList_ with four built-in shocks, so editor_build
 * later only appends custom ones. setCurve fills the points, a selected FxCurveShock writes
 * ShockedRate_ for each point from its Rate_, and build_contents emits a [VARIABLE] block that
 * editor_build reads back from KeyMap_. The nested shock type reaches the curve through the
 * variable's FxTsCurve_ property.
 */
namespace ScenarioGenerator
{
    using static InsuranceHedge.MarketDataViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Media.Imaging;

    public class FxCurveVariable : Variable
    {
        /// <summary>
        /// Most members read and write this field directly; only assignments through FxTsCurve_
        /// raise a change notification.
        /// </summary>
        private FxTsCurve fxTsCurve_;

        public FxCurveVariable()
        {
            fxTsCurve_ = new FxTsCurve { Name_ = "REF" };
            SectionName_ = "Curve";
            // Seeds ShockDefList_ with the built-in shocks before any file data is read, which
            // editor_build relies on when it skips built-in names.
            base_shock_initialize();
            // TryFindResource gives null when the key is missing, and the as cast gives null for a
            // resource that is not a BitmapImage, so Image_ may be null.
            Image_ = System.Windows.Application.Current.TryFindResource("fxcurve_variables_section_icon") as BitmapImage;
        }

        /// <summary>
        /// Built-in shifts are in rate units: a rate of 0.05 becomes 0.06 under ADDUP and 0.055
        /// under MULTIPLEUP.
        /// </summary>
        protected override void base_shock_initialize()
        {
            
            AddUp_ = new FxCurveShock() { Name_ = "ADDUP", CalcType_ = Shock._CalcType.Add, Value_ = 0.01, AssociatedVariable_ = this, IsBuiltIn_ = true };
            AddDown_ = new FxCurveShock() { Name_ = "ADDDOWN", CalcType_ = Shock._CalcType.Add, Value_ = -0.01, AssociatedVariable_ = this, IsBuiltIn_ = true };
            MulUp_ = new FxCurveShock()
            {
                Name_ = "MULTIPLEUP",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 1.1,
                AssociatedVariable_ = this,
                IsBuiltIn_ = true
            };
            MulDown_ = new FxCurveShock()
            {
                Name_ = "MULTIPLEDOWN",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 0.9,
                AssociatedVariable_ = this,
                IsBuiltIn_ = true
            };

            // This order is the order in which the shocks are listed and written by
            // build_contents.
            ShockDefList_.Add(AddUp_);
            ShockDefList_.Add(AddDown_);
            ShockDefList_.Add(MulUp_);
            ShockDefList_.Add(MulDown_);
        }

        public void shock_set_fittingCurve()
        {
        }

        /// <summary>
        /// Shock that moves every point of the owning FX curve at once; CustomShockValue_ holds a
        /// value list parsed from the file for non-built-in shocks.
        /// </summary>
        public class FxCurveShock : Shock
        {
            public FxCurveShock()
            {
            }

            public List<double> CustomShockValue_
            {
                get;
                set;
            }

            public override string build_contents(BuildError buildError)
            {
                // Writes a line such as SHOCK_DEF:ADDUP:ADD=0.01; the name keeps its case and the
                // calc type is upper-cased, giving the three-part key that editor_build splits.
                string temp_contents = "SHOCK_DEF:" + Name_ + ":" + CalcType_.ToString().ToUpper() + "=" + Value_ + ";";

                return temp_contents;
            }

            public override void do_shock(Variable v)
            {
                // v must be an FxCurveVariable; the curve is taken from it, not from
                // AssociatedVariable_.
                FxCurveVariable fxCurveVariable = v as FxCurveVariable;

                FxTsCurve fxTsCurve = fxCurveVariable.FxTsCurve_;

                // Rate_ is never changed and only ShockedRate_ is rewritten, so applying shocks
                // one after another does not compound; a calc type other than Add or Multiple
                // leaves ShockedRate_ as it was.
                if (CalcType_ == _CalcType.Add)
                {
                    foreach (FxTsCurveData tsData in fxTsCurve.FxTsCurveData_)
                    {
                        tsData.ShockedRate_ = tsData.Rate_ + Value_;
                    }
                }
                else if (CalcType_ == _CalcType.Multiple)
                {
                    foreach (FxTsCurveData tsData in fxTsCurve.FxTsCurveData_)
                    {
                        tsData.ShockedRate_ = tsData.Rate_ * Value_;
                    }
                }

            }
        }


        /// <summary>
        /// The setter compares references and notifies only when a different curve object is
        /// assigned.
        /// </summary>
        public FxTsCurve FxTsCurve_
        {
            get { return fxTsCurve_; }
            set
            {
                if (fxTsCurve_ != value)
                {
                    fxTsCurve_ = value;
                    RaisePropertyChanged("FxTsCurve_");
                }
            }
        }

        /// <summary>
        /// Produces, in order, [VARIABLE], NAME, VAR_TYPE=FXCURVE, the curve's own lines, then one
        /// SHOCK_DEF line per entry of ShockDefList_, built-in ones included.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("[VARIABLE]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("VAR_TYPE=FXCURVE;");

            sb.AppendLine(fxTsCurve_.build_contents(buildError));

            foreach (Shock shock in ShockDefList_)
            {
                sb.AppendLine(shock.build_contents(buildError));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the variable from KeyMap_, which holds the parsed block; a missing NAME key
        /// makes the lookup throw.
        /// </summary>
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            

            fxTsCurve_.editor_build(KeyMap_);


            // Any key containing SHOCK_DEF matches, not only keys that start with it.
            var keys = KeyMap_.Keys.Where(key => key.Contains("SHOCK_DEF"));

            foreach (string key in keys)
            {
                string[] key_split = key.Split(':');

                // A key such as SHOCK_DEF:ADDUP:ADD splits into three parts; any other shape
                // aborts the whole read.
                if (key_split.Length != 3)
                    throw new Exception("shock_def_data error : var key name - " + key);

                string shock_name = key_split[1];
                
                FxCurveShock new_shock = new FxCurveShock();
                new_shock.Name_ = shock_name;
                // Parsing ignores case, so the upper-cased ADD and MULTIPLE written by
                // build_contents map back to the enum members; an unknown name throws.
                new_shock.CalcType_ = (Shock._CalcType)Enum.Parse(typeof(Shock._CalcType), key_split[2], true);

                // Built-in names are already in ShockDefList_ from the constructor, so they are
                // flagged but not added again, and their file value is not read.
                if (Shock.CheckBuiltinShock(shock_name))
                {
                    new_shock.IsBuiltIn_ = true;
                }
                else
                {
                    new_shock.IsBuiltIn_ = false;
                    // A custom shock keeps both the parsed value list and a single double taken
                    // from the same entry.
                    new_shock.CustomShockValue_ = KeyMap_[key].parsingValue_list_toDouble();
                    new_shock.Value_ = KeyMap_[key].ToDouble();
                    ShockDefList_.Add(new_shock);
                }

                
            }
        }

        /// <summary>
        /// Each call builds a new view and binds it to this instance.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            FxCurveVariableView view = new FxCurveVariableView();

            view.read_variable(this);

            return view;
        }

        /// <summary>
        /// The points are cleared before the count check, so a tenor/value mismatch throws with the
        /// curve left empty; tenors 1M and 3M with values 1.10 and 1.12 give two points in that
        /// order.
        /// </summary>
        public void setCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
            this.fxTsCurve_.FxTsCurveData_.Clear();

            if (tenor.Count != data.Values_.Count)
                throw new Exception("tenor and data count are not valid");

            for (int i = 0; i < tenor.Count; i++)
            {
                FxTsCurveData fxTsCurveData = new FxTsCurveData();
                fxTsCurveData.Tenor_ = tenor[i];
                fxTsCurveData.Rate_ = data.Values_[i];
                this.fxTsCurve_.FxTsCurveData_.Add(fxTsCurveData);
            }
        }

        /// <summary>
        /// A new shock starts as an additive shift of 0, so applying it copies each Rate_ into
        /// ShockedRate_.
        /// </summary>
        public void addShock()
        {
            FxCurveShock new_shock = new FxCurveShock();
            
            new_shock.CalcType_ = Shock._CalcType.Add;
            new_shock.Value_ = 0;
            ShockDefList_.Add(new_shock);
        }

        public void removeShock(FxCurveShock selected_shock)
        {
            ShockDefList_.Remove(selected_shock);
        }

        /// <summary>
        /// Leaves the curve unchanged whatever data is passed.
        /// </summary>
        public override void setMarketData(object data)
        {
            
        }
    }
}
