/*
 * Models a single number as a scenario variable: Value_ is the base level, and ShockedValue_ is
 * the result of applying the selected shock to it. The four built-in shocks live in
 * DefaultShockDefList_ and user-defined ones in ShockDefList_, and build_contents writes both, so
 * editor_build skips built-in names to avoid duplicates. setMarketData and the view both set
 * Value_ and then rerun SelectedShock_, which starts as ADDUP, to keep ShockedValue_ in step. A
 * VALUE/SHOCK_DEF/DESCRIPTION text block carries the state to and from KeyMap_.
 */
namespace ScenarioGenerator
{
    using static InsuranceHedge.MarketDataViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;

    public class ValueVariable : Variable
    {
        /// <summary>
        /// Base level that shocks read from; a shock never changes it.
        /// </summary>
        private double value_;
        /// <summary>
        /// Result of the last shock; it stays 0 until a shock runs.
        /// </summary>
        private double shockedValue_;

        public ValueVariable()
        {
            SectionName_ = "Value";
            // The fields already hold 0, so these assignments raise no change notification.
            Value_ = 0;
            ShockedValue_ = 0;
            Type_ = _Type.Value;
            base_shock_initialize();

            Image_ = System.Windows.Application.Current.TryFindResource("value_variables_section_icon") as BitmapImage;
            // Command for loading index-type market data into this variable.
            MarketDataLoadCommand_ = new MarketDataLoadCommand(this, InsuranceHedge.MarketDataViewModel.Type.Index);
        }

        /// <summary>
        /// Notifies only when the value actually changes; the setter does not rerun the shock, so
        /// callers must do that.
        /// </summary>
        public double Value_
        {
            get { return value_; }
            set
            {
                if (value_ != value)
                {
                    value_ = value;
                    RaisePropertyChanged("Value_");
                }
                
            }
        }

        public double ShockedValue_
        {
            get { return shockedValue_; }
            set
            {
                if (shockedValue_ != value)
                {
                    shockedValue_ = value;
                    RaisePropertyChanged("ShockedValue_");
                }
            }
        }

        /// <summary>
        /// Fills DefaultShockDefList_, not ShockDefList_, so the custom list starts empty and
        /// removeShock cannot reach the built-ins.
        /// </summary>
        protected override void base_shock_initialize()
        {
            // With a Value_ of 100, ADDUP gives 101, ADDDOWN 99, MULTIPLEUP 110 and MULTIPLEDOWN
            // 90.
            AddUp_ = new ValueShock() { Name_ = "ADDUP", CalcType_ = Shock._CalcType.Add, Value_ = 1.0, AssociatedVariable_ = this, IsBuiltIn_ = true };
            AddDown_ = new ValueShock() { Name_ = "ADDDOWN", CalcType_ = Shock._CalcType.Add, Value_ = -1.0, AssociatedVariable_ = this, IsBuiltIn_ = true };
            MulUp_ = new ValueShock()
            {
                Name_ = "MULTIPLEUP",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 1.1,
                AssociatedVariable_ = this,
                IsBuiltIn_ = true
            };
            MulDown_ = new ValueShock()
            {
                Name_ = "MULTIPLEDOWN",
                CalcType_ = Shock._CalcType.Multiple,
                Value_ = 0.9,
                AssociatedVariable_ = this,
                IsBuiltIn_ = true
            };

            DefaultShockDefList_.Add(AddUp_);
            DefaultShockDefList_.Add(AddDown_);
            DefaultShockDefList_.Add(MulUp_);
            DefaultShockDefList_.Add(MulDown_);

            // A default selection keeps SelectedShock_ non-null, which the view's value handler
            // relies on.
            SelectedShock_ = AddUp_;
        }

        /// <summary>
        /// Block order is the header, NAME, VAR_TYPE=VALUE, VALUE, the built-in shock lines, the
        /// custom shock lines, then DESCRIPTION; Description_ must be non-null or ToString throws.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("[VARIABLE]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("VAR_TYPE=VALUE;");
            sb.AppendLine("VALUE=" + Value_.ToString() + ";");

            foreach (Shock shock in DefaultShockDefList_)
            {
                sb.AppendLine(shock.build_contents(buildError));
            }

            foreach (Shock shock in ShockDefList_)
            {
                sb.AppendLine(shock.build_contents(buildError));
            }

            sb.AppendLine("DESCRIPTION=" + Description_.ToString() + ";");

            return sb.ToString();
        }

        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;

            this.Value_ = Convert.ToDouble(KeyMap_["VALUE"].Value_);

            // Matches any key containing SHOCK_DEF.
            var keys = KeyMap_.Keys.Where(key => key.Contains("SHOCK_DEF"));

            foreach (string key in keys)
            {
                string[] key_split = key.Split(':');

                // Keys must split into SHOCK_DEF, a name and a calc type; any other shape aborts
                // the read.
                if (key_split.Length != 3)
                    throw new Exception("shock_def_data error : var key name - " + key);

                string shock_name = key_split[1];

                ValueShock new_shock = new ValueShock();
                new_shock.Name_ = shock_name;
                new_shock.CalcType_ = (Shock._CalcType)Enum.Parse(typeof(Shock._CalcType), key_split[2], true);
                new_shock.AssociatedVariable_ = this;

                // Built-in names are already in DefaultShockDefList_, so they are not added and
                // their file value is ignored; custom shocks are appended with their value.
                if (Shock.CheckBuiltinShock(shock_name))
                {
                    new_shock.IsBuiltIn_ = true;
                }
                else
                {
                    new_shock.IsBuiltIn_ = false;
                    new_shock.Value_ = KeyMap_[key].ToDouble();
                    ShockDefList_.Add(new_shock);
                }
            }

            // A missing DESCRIPTION falls back to the text "no description".
            Description_ = KeyMap_.ContainsKey("DESCRIPTION") ? KeyMap_["DESCRIPTION"].Value_ : "no description";
        }

        public override System.Windows.Controls.Control view()
        {
            ValueVariableView view = new ValueVariableView();

            view.read_variable(this);

            return view;
        }

        /// <summary>
        /// Adds an additive shock of 1.0 tied to this variable; NameDuplicationCheck.NewName makes
        /// its name from the upper-cased existing names and the base newShock.
        /// </summary>
        public void addShock()
        {
            ValueVariable.ValueShock newShock = new ValueVariable.ValueShock();
            newShock.Name_ = NameDuplicationCheck.NewName(this.exist_names_upper(), "newShock");
            newShock.CalcType_ = Shock._CalcType.Add;
            newShock.Value_ = 1.0;
            newShock.AssociatedVariable_ = this;

            ShockDefList_.Add(newShock);
        }

        /// <summary>
        /// Only custom shocks can be removed, because the built-ins are held in the other list.
        /// </summary>
        public void removeShock(ValueVariable.ValueShock selected_shock)
        {
            ShockDefList_.Remove(selected_shock);
        }

        /// <summary>
        /// Uses only IndexData whose SelectedData_ is an IndexData.ThisData and ignores anything
        /// else; Value_ then takes the index value and the selected shock is rerun, so 250 under
        /// ADDUP gives a ShockedValue_ of 251.
        /// </summary>
        public override void setMarketData(object data)
        {
            IndexData indexData = data as IndexData;

            if (indexData != null)
            {
                IndexData.ThisData thisData = indexData.SelectedData_ as IndexData.ThisData;
                if (thisData != null)
                {
                    Value_ = thisData.Value_;

                    if (SelectedShock_ != null)
                    {
                        SelectedShock_.do_shock(this);
                    }
                }
                    
            }
        }

        /// <summary>
        /// Shock on a single value; names are written upper-cased, so a shock named Shift1 becomes
        /// SHOCK_DEF:SHIFT1:ADD=1;.
        /// </summary>
        public class ValueShock : Shock
        {
            public ValueShock()
            {

            }

            public override string build_contents(BuildError buildError)
            {
                string temp_contents = "SHOCK_DEF:" + Name_.ToUpper() + ":" + CalcType_.ToString().ToUpper() + "=" + Value_ + ";";

                return temp_contents;
            }

            /// <summary>
            /// Always computes from Value_, so reapplying a shock does not compound: Add turns 100
            /// and 1.0 into 101, Multiple turns 100 and 0.9 into 90, and UserValue ignores the base
            /// and sets ShockedValue_ to the shock's own value.
            /// </summary>
            public override void do_shock(Variable v)
            {
                ValueVariable valueVariable = (v as ValueVariable);
                if (CalcType_ == _CalcType.Add)
                {
                    valueVariable.ShockedValue_ = valueVariable.Value_ + Value_;
                }
                else if (CalcType_ == _CalcType.Multiple)
                {
                    valueVariable.ShockedValue_ = valueVariable.Value_ * Value_;
                }
                else if (CalcType_ == _CalcType.UserValue)
                {
                    valueVariable.ShockedValue_ = Value_;
                }
            }
        }
    }
}
