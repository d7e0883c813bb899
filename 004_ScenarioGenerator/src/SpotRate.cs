/*
 * Describes a spot rate calculation in the interest-rate category. build_contents writes NAME,
 * CALC_TYPE, PARA_TYPE and MODEL_CATEGORY lines under [CALCULATION], then the SpotRateArgument
 * text. editor_build reads three of those keys back and fills the argument. view returns a
 * SpotRateView.
 */
using QLNet;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class SpotRate : Calculation
    {
        #region Constructor

        public SpotRate()
        {
            // The section name is "Spot", while casting_section also accepts "SPOTRATE" and
            // "SPOT_RATE" for this class.
            SectionName_ = "Spot";
            CalculationName_ = "Spot Rate";
            Calc_Type_ = CalcType.SpotRate;
            ModelCategory_ = ModelCategoryEnum.InterestRate;

            InputArgument_ = new SpotRateArgument();
        }

        #endregion

        #region Build 

        public override string build_contents(BuildError buildError)
        {
            default_value_build();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + this.Calc_Type_.ToString().ToUpper() + ";");
            // PARA_TYPE is written here but editor_build does not read it, so ParaType_ is not
            // restored from it.
            sb.AppendLine("PARA_TYPE=" + this.ParaType_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + this.ModelCategory_.ToString().ToUpper() + ";");

            sb.AppendLine(InputArgument_.build_contents<SpotRateArgument>(buildError));

            return sb.ToString();
        }

        #endregion

        #region Loading

        public override System.Windows.Controls.Control view()
        {
            SpotRateView view = new SpotRateView();
            view.read_calc(this);

            return view;
        }

        #endregion

        #region Editor Build

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // Case is ignored because CALC_TYPE is written in upper case; for example, "SPOTRATE"
            // parses to CalcType.SpotRate.
            Calc_Type_ = (CalcType)Enum.Parse(Calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();

            SpotRateArgument fixedBondArgument = InputArgument_ as SpotRateArgument;
            // Base fields are filled first, so the three keys below overwrite anything this call
            // set for them.
            fixedBondArgument.base_editor_build(KeyMap_);

            // The tenor is kept as raw text, such as "3M", with no parsing.
            fixedBondArgument.MATURITY_TENOR = KeyMap_["MATURITY_TENOR"].Value_;
            fixedBondArgument.DAYCOUNTER = KeyMap_["DAYCOUNTER"].ToEnum<DayCounterEnum>();
            fixedBondArgument.COMPOUNDING = ConvertUtil.ToCompounding(KeyMap_["COMPOUNDING"].Value_);
        }

        #endregion

        #region Json

        public override void load_from_json(Newtonsoft.Json.Linq.JObject json)
        {
          
        }

        public override System.Windows.Controls.Control new_view()
        {
            return view();
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region CalculationArgument

        /// <summary>
        /// A new argument defaults to a 3M tenor, Act365Fix day count and compounded rates.
        /// CONST_MATURITY, an inherited field, starts on and ROLLOVER, also inherited, starts off.
        /// </summary>
        public class SpotRateArgument : InputArgument
        {
            public SpotRateArgument()
            {
                MATURITY_TENOR = "3M";
                DAYCOUNTER = DayCounterEnum.Act365Fix;
                COMPOUNDING = Compounding.Compounded;
                CONST_MATURITY = true;
                ROLLOVER = false;
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public string MATURITY_TENOR { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(QLNet.DayCounter))]
            public DayCounterEnum DAYCOUNTER { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(Compounding))]
            public Compounding COMPOUNDING { get; set; }

        }
        #endregion
    }
}
