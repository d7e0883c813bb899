/*
 * Models a yield term-structure curve as a scenario variable, following the FX curve variable's
 * pattern over a YieldTsCurve named REF. build_contents writes a [VARIABLE] block tagged
 * VAR_TYPE=PARACURVE with the curve lines and one SHOCK_DEF line per entry of ShockDefList_, and
 * editor_build reads that shape back from KeyMap_. setCurve loads tenor/value points from market
 * data. Its built-in shocks are whole-unit shifts and 10% scalings, and they are not flagged
 * IsBuiltIn_.
 */
namespace ScenarioGenerator
{
    using static InsuranceHedge.MarketDataViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class ParaCurveVariable : Variable
    {
        public class ParaCurveShock : Shock
        {
            public override string build_contents(BuildError buildError)
            {
                // Writes a line such as SHOCK_DEF:ADDUP:ADD=1; and keeps the case of the name.
                string temp_contents = "SHOCK_DEF:" + Name_ + ":" + CalcType_.ToString().ToUpper() + "=" + Value_ + ";";

                return temp_contents;
            }

            public override void do_shock(Variable v)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// build_contents, editor_build and setCurve use this field directly; only the
        /// YieldTsCurve_ setter notifies.
        /// </summary>
        private YieldTsCurve yieldYsCurve_;

        /// <summary>
        /// Only the curve and the section name are set here; the four shocks come from
        /// base_shock_initialize, which this constructor does not call.
        /// </summary>
        public ParaCurveVariable()
        {
            yieldYsCurve_ = new YieldTsCurve { Name_ = "REF" };
            SectionName_ = "Curve";
        }

        protected override void base_shock_initialize()
        {
            // Additive shocks move by 1.0 and multiplicative ones by 10%: a rate of 3.0 becomes
            // 4.0 under ADDUP and 3.3 under MULTIPLEUP.
            AddUp_ = new ParaCurveShock() { Name_ = "ADDUP", CalcType_ = Shock._CalcType.Add, Value_ = 1.0, AssociatedVariable_ = this };
            AddDown_ = new ParaCurveShock() { Name_ = "ADDDOWN", CalcType_ = Shock._CalcType.Add, Value_ = -1.0, AssociatedVariable_ = this };
            MulUp_ = new ParaCurveShock()
            {
                Name_ = "MULTIPLEUP",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 1.1,
                AssociatedVariable_ = this
            };
            MulDown_ = new ParaCurveShock()
            {
                Name_ = "MULTIPLEDOWN",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 0.9,
                AssociatedVariable_ = this
            };

            ShockDefList_.Add(AddUp_);
            ShockDefList_.Add(AddDown_);
            ShockDefList_.Add(MulUp_);
            ShockDefList_.Add(MulDown_);
        }

        public void shock_set_fittingCurve()
        {
        }

        /// <summary>
        /// The setter notifies only when a different curve object is assigned.
        /// </summary>
        public YieldTsCurve YieldTsCurve_
        {
            get { return yieldYsCurve_; }
            set
            {
                if (yieldYsCurve_ != value)
                {
                    yieldYsCurve_ = value;
                    RaisePropertyChanged("YieldTsCurve_");
                }
            }
        }

        /// <summary>
        /// Block order is the header, NAME, VAR_TYPE=PARACURVE, the curve's lines, then each shock
        /// in list order.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("[VARIABLE]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("VAR_TYPE=PARACURVE;");

            sb.AppendLine(yieldYsCurve_.build_contents(buildError));

            foreach (Shock shock in ShockDefList_)
            {
                sb.AppendLine(shock.build_contents(buildError));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Requires a NAME key; the curve parses its own keys from the same map.
        /// </summary>
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;

            yieldYsCurve_.editor_build(KeyMap_);


            // Matches any key containing SHOCK_DEF.
            var keys = KeyMap_.Keys.Where(key => key.Contains("SHOCK_DEF"));

            foreach (string key in keys)
            {
                string[] key_split = key.Split(':');

                if (key_split.Length != 3)
                    throw new Exception("shock_def_data error : var key name - " + key);

                // Every entry, built-in names included, becomes a new ParaCurveShock appended to
                // the list, with no IsBuiltIn_ flag or AssociatedVariable_ set; the calc type is
                // parsed ignoring case, and an unknown one throws.
                ShockDefList_.Add(new ParaCurveShock
                {
                    Name_ = key_split[1],
                    CalcType_ = (Shock._CalcType)Enum.Parse(typeof(Shock._CalcType),key_split[2],true),
                    Value_ = KeyMap_[key].ToDouble()
                }
                );
            }
        }

        /// <summary>
        /// Returns a new view without passing this variable to it.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {
            ParaCurveVariableView view = new ParaCurveVariableView();
            return view;
        }

        /// <summary>
        /// The points are cleared first and the method then throws if the tenor and value counts
        /// differ, so a mismatch leaves the curve empty; otherwise point i pairs tenor[i] with
        /// Values_[i].
        /// </summary>
        public void setCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
            this.yieldYsCurve_.YieldTsCurveData_.Clear();

            if (tenor.Count != data.Values_.Count)
                throw new Exception("tenor and data count are not valid");

            for (int i = 0; i < tenor.Count; i++)
            {
                YieldTsCurveData yieldTsCurveData = new YieldTsCurveData();
                yieldTsCurveData.Tenor_ = tenor[i];
                yieldTsCurveData.Rate_ = data.Values_[i];
                this.yieldYsCurve_.YieldTsCurveData_.Add(yieldTsCurveData);
            }
        }

        /// <summary>
        /// Ignores its argument.
        /// </summary>
        public override void setMarketData(object data)
        {
            
        }
    }
}
