/*
 * Models a yield curve scenario variable. It owns a YieldTsCurve named REF, four built-in shocks
 * and a list of custom shocks, and converts them to and from the scenario's key text. editor_build
 * reads a key map into the curve and the custom shocks. build_contents writes the variable header,
 * the curve, the default shocks, the custom shocks and the description, in that order. Curve
 * points come from setCurve or setMarketData, and a shock's do_shock fills each point's
 * ShockedRate_ from its Rate_. YieldCurveVariableView edits the variable and picks, adds or
 * removes shocks through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Text;

using static InsuranceHedge.MarketDataViewModel;

namespace ScenarioGenerator
{
    /// <summary>
    /// Variable holding a yield term curve plus its built-in and custom shock definitions.
    /// </summary>
    public class YieldCurveVariable : Variable
    {
        /// <summary>
        /// The curve is named REF, so YieldTsCurve skips its reference keys for it.
        /// base_shock_initialize runs here so that the four default shocks exist and ADDUP is
        /// already selected before any market data arrives.
        /// </summary>
        public YieldCurveVariable()
        {
            yieldTsCurve_ = new YieldTsCurve() { Name_ = "REF" };

            this.SectionName_ = "Curve";
            this.Type_ = _Type.YieldCurve;
            base_shock_initialize();
            // TryFindResource gives null for a missing key, and the as-cast gives null for a
            // resource that is not a BitmapImage, so Image_ can be null.
            Image_ = Application.Current.TryFindResource("yieldcurve_variables_section_icon") as BitmapImage;
            MarketDataLoadCommand_ = new MarketDataLoadCommand(this, InsuranceHedge.MarketDataViewModel.Type.Curve);
        }

        /// <summary>
        /// Four built-in shocks: ADDUP +0.01, ADDDOWN -0.01, MULTIPLEUP ×1.1, MULTIPLEDOWN ×0.9.
        /// ADDUP is selected by default.
        /// </summary>
        protected override void base_shock_initialize()
        {

            AddUp_ = new YieldCurveShock() { Name_ = "ADDUP", CalcType_ = Shock._CalcType.Add, Value_ = 0.01, AssociatedVariable_ = this };
            AddDown_ = new YieldCurveShock() { Name_ = "ADDDOWN", CalcType_ = Shock._CalcType.Add, Value_ = -0.01, AssociatedVariable_ = this };
            MulUp_ = new YieldCurveShock() { Name_ = "MULTIPLEUP", CalcType_ = Shock._CalcType.Multiple, Value_ = 1.1, AssociatedVariable_ = this };
            MulDown_ = new YieldCurveShock() { Name_ = "MULTIPLEDOWN", CalcType_ = Shock._CalcType.Multiple, Value_ = 0.9, AssociatedVariable_ = this };

            DefaultShockDefList_.Add(AddUp_);
            DefaultShockDefList_.Add(AddDown_);
            DefaultShockDefList_.Add(MulUp_);
            DefaultShockDefList_.Add(MulDown_);

            SelectedShock_ = AddUp_;
        }

        public class YieldCurveShock : Shock
        {
            /// <summary>
            /// Only the name, the calculation type and Value_ are written. For example, ADDUP gives
            /// "SHOCK_DEF:ADDUP:ADD=0.01;" and MULTIPLEDOWN gives
            /// "SHOCK_DEF:MULTIPLEDOWN:MULTIPLE=0.9;". The key before '=' is what editor_build
            /// later splits on ':'.
            /// </summary>
            public override string build_contents(BuildError buildError)
            {
                var result = "SHOCK_DEF"
                    + ":" + Name_.ToUpper()
                    + ":" + CalcType_.ToString().ToUpper()
                    + "=" + Value_ + ";";
                return result;
            }

            /// <summary>
            /// Only ShockedRate_ is written and Rate_ is never changed, so applying a shock again
            /// does not compound. v must be a YieldCurveVariable or the cast yields null and this
            /// throws. UserValue sets every point to Value_.
            /// </summary>
            public override void do_shock(Variable v)
            {
                YieldCurveVariable scalarVariable = v as YieldCurveVariable;
                YieldTsCurve yieldCurve = scalarVariable.YieldTsCurve_;

                // Take a point with Rate_ 0.03. ADDUP gives 0.04, ADDDOWN gives 0.02, MULTIPLEUP
                // gives 0.033 and MULTIPLEDOWN gives 0.027. Any other calculation type leaves
                // ShockedRate_ as it was.
                if (CalcType_ == _CalcType.Add)
                {
                    foreach (var sg in yieldCurve.YieldTsCurveData_)
                    {
                        sg.ShockedRate_ = sg.Rate_ + this.Value_;
                    }
                }
                else if (CalcType_ == _CalcType.Multiple)
                {
                    foreach (var sg in yieldCurve.YieldTsCurveData_)
                    {
                        sg.ShockedRate_ = sg.Rate_ * this.Value_;
                    }
                }
                else if (CalcType_ == _CalcType.UserValue)
                {
                    foreach (var sg in yieldCurve.YieldTsCurveData_)
                    {
                        sg.ShockedRate_ = this.Value_;
                    }
                }
            }

            /// <summary>
            /// Filled by editor_build for custom shocks only. build_contents writes Value_, not
            /// this list.
            /// </summary>
            public List<double> CustomShockValue_ { get; set; }
        }


        public void shock_set_fittingCurve()
        {
        }

        private YieldTsCurve yieldTsCurve_ = null;
        /// <summary>
        /// Replacing the curve object raises a notification only when it is a different instance,
        /// so bindings on the old curve get refreshed.
        /// </summary>
        public YieldTsCurve YieldTsCurve_
        {
            get { return this.yieldTsCurve_; }
            set
            {
                if (this.yieldTsCurve_ != value)
                {
                    this.yieldTsCurve_ = value;
                    this.RaisePropertyChanged("YieldTsCurve_");
                }
            }
        }

        /// <summary>
        /// The curve lines carry the unshocked rates. Shocks reach the output only as the SHOCK_DEF
        /// lines written after them.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            var sb = new StringBuilder();
            sb.AppendLine("[VARIABLE]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("VAR_TYPE=YIELDCURVE;");
            sb.AppendLine(this.yieldTsCurve_.build_contents(buildError));
            foreach (var defaultShcok in this.DefaultShockDefList_)
            {
                sb.AppendLine(defaultShcok.build_contents(buildError));
            }
            foreach (var customShock in this.ShockDefList_)
            {
                sb.AppendLine(customShock.build_contents(buildError));
            }
            // editor_build always sets Description_, falling back to "no description", so a
            // variable loaded from a key map has a value to write here.
            sb.AppendLine("DESCRIPTION=" + this.Description_.ToString() + ";");
            return sb.ToString();
        }

        public override void editor_build()
        {
            // NAME must be present, because indexing the dictionary with a missing key throws
            // KeyNotFoundException.
            Name_ = KeyMap_["NAME"].Value_;            
            yieldTsCurve_.editor_build(KeyMap_);
            
            // Matches keys such as "SHOCK_DEF:MYSHOCK:ADD", the part that
            // YieldCurveShock.build_contents writes before '='. Contains is used rather than a
            // prefix test, so any key holding that text is taken.
            var shcokStringList = from key in KeyMap_.Keys
                                  where key.Contains("SHOCK_DEF")
                                  select key;

            foreach (var shcokString in shcokStringList)
            {
                var shockStringLiteral = shcokString.Split(':');
                // "SHOCK_DEF:MYSHOCK:ADD" splits into 3 parts and is accepted. "SHOCK_DEF:A:B:ADD"
                // splits into 4 and throws.
                if (shockStringLiteral.Length != 3)
                {
                    throw new Exception("shock_def_data error : var key name - " + shcokString);
                }
                else
                {
                    var shockName = shockStringLiteral[1];
                    var custom_shock = new YieldCurveShock();
                    custom_shock.Name_ = shockName;
                    
                    // The parse ignores case, so "ADD" or "Multiple" both map to their enum
                    // values. An unknown name makes Enum.Parse throw ArgumentException.
                    custom_shock.CalcType_ 
                        = (Shock._CalcType)Enum.Parse(typeof(Shock._CalcType), shockStringLiteral[2], true);
                    custom_shock.AssociatedVariable_ = this;

                    // A built-in name is parsed but the shock is then dropped. The four defaults
                    // made in the constructor stay in DefaultShockDefList_ with their fixed
                    // values, so loading does not duplicate them.
                    if (Shock.CheckBuiltinShock(shockName))
                    {
                        custom_shock.IsBuiltIn_ = true;
                    }
                    else
                    {
                        custom_shock.IsBuiltIn_ = false;
                        // A custom shock's values are read as a list into CustomShockValue_,
                        // and its value, which build_contents writes, into Value_.
                        custom_shock.CustomShockValue_
                            = KeyMap_[shcokString].parsingValue_list_toDouble();
                        custom_shock.Value_ = KeyMap_[shcokString].ToDouble();

                        // Shocks are appended without clearing first, so the list keeps any shocks
                        // it held before this call.
                        this.ShockDefList_.Add(custom_shock);
                    }
                }
            }

            this.Description_ = (KeyMap_.ContainsKey("DESCRIPTION"))?KeyMap_["DESCRIPTION"].Value_ : "no description";

        }

        /// <summary>
        /// Each call builds a new view bound to this same variable.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            YieldCurveVariableView scView = new YieldCurveVariableView();
            scView.read_variable(this);
            return scView;
        }

        public void setCurve(List<string> tenor, CurveData.ThisData data)
        {
            // The curve is emptied before the count check, so a mismatch throws with the curve
            // already empty.
            this.yieldTsCurve_.YieldTsCurveData_.Clear();

            if (tenor.Count != data.Values_.Count)
            {
                throw new Exception("tenor and data count are not valid");
            }

            // For example, tenors ["1Y","2Y"] with values [0.02, 0.025] give the rows 1Y→0.02 and
            // 2Y→0.025. ShockedRate_ is not set here; unlike setMarketData, no shock is applied.
            for (int i = 0; i < tenor.Count; i++)
            {
                this.yieldTsCurve_.YieldTsCurveData_.Add(new YieldTsCurveData()
                {
                    Tenor_ = tenor[i],
                    Rate_ = data.Values_[i]
                });
            }
        }

        

        public void addShock()
        {
            YieldCurveShock newShock = new YieldCurveShock();
            // The name comes from NameDuplicationCheck.NewName, given the existing upper-case
            // names and the base "newShock".
            newShock.Name_ = NameDuplicationCheck.NewName(this.exist_names_upper(), "newShock");
            // A new shock starts with the same settings as ADDUP, add 0.01, and the user then
            // edits it in the grid.
            newShock.CalcType_ = Shock._CalcType.Add;
            newShock.Value_ = 0.01;
            newShock.AssociatedVariable_ = this;

            this.ShockDefList_.Add(newShock);
        }

        /// <summary>
        /// Only custom shocks are removed here. The default shock list is never changed by this
        /// method.
        /// </summary>
        public void removeShock(YieldCurveShock selected_shock)
        {
            this.ShockDefList_.Remove(selected_shock);
        }

        /// <summary>
        /// Anything other than a CurveData with a selected ThisData leaves the curve empty, because
        /// it is cleared first.
        /// </summary>
        public override void setMarketData(object data)
        {
            var marketData = (data as CurveData);

            this.yieldTsCurve_.YieldTsCurveData_.Clear();

            if (marketData != null)
            {
                CurveData.ThisData selected = marketData.SelectedData_ as CurveData.ThisData;
                if (selected != null)
                {
                    // The loop runs over Tenors_ and indexes Values_ at the same position, so
                    // Values_ must have at least as many entries as there are tenors.
                    for (int i = 0; i < marketData.Tenors_.Count; i++)
                    {
                        this.yieldTsCurve_.YieldTsCurveData_.Add(new YieldTsCurveData()
                        {
                            Tenor_ = marketData.Tenors_[i],
                            Rate_ = selected.Values_[i]
                        });
                    }

                    // The selected shock is applied again so that every ShockedRate_ matches the
                    // new rates rather than the old ones.
                    if (SelectedShock_ != null)
                    {
                        SelectedShock_.do_shock(this);
                    }

                }
            }
        }
    }
}
