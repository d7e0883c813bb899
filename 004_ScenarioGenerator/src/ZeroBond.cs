/*
 * Describes a zero bond calculation. build_contents writes NAME, CALC_TYPE and MODEL_CATEGORY
 * under [CALCULATION], then the ZeroBondArgument text, with no PARA_TYPE or instrument lines.
 * editor_build reads those keys back and fills the argument, including NOTIONAL. view returns a
 * ZeroBondVIew that holds this object.
 */
using QLNet;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class ZeroBond : Calculation
    {
        #region Constructor

        /// <summary>
        /// Name_ and ModelCategory_ keep the base class's values until editor_build reads them.
        /// </summary>
        public ZeroBond()
        {
            SectionName_ = "ZeroBond";
            CalculationName_ = "Zero Bond";
            // CalcType.Zero_Bond is written as "ZERO_BOND", which casting_section maps back to
            // ZeroBond.
            Calc_Type_ = CalcType.Zero_Bond;

            InputArgument_ = new ZeroBondArgument();
        }

        #endregion

        #region Build 

        public override string build_contents(BuildError buildError)
        {
            // default_value_build runs before any value goes into the text.
            default_value_build();
            
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + Calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            sb.AppendLine(InputArgument_.build_contents<ZeroBondArgument>(buildError));

            return sb.ToString();
        }

        #endregion

        #region Loading

        public override System.Windows.Controls.Control view()
        {
            ZeroBondVIew view = new ZeroBondVIew();
            view.read_calc(this);

            return view;
        }

        #endregion

        #region Editor Build

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // Case is ignored, so the upper-cased "ZERO_BOND" parses back to CalcType.Zero_Bond.
            Calc_Type_ = (CalcType)Enum.Parse(Calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();

            // The as cast yields null if InputArgument_ holds another type, and the calls below
            // would then throw.
            ZeroBondArgument fixedBondArgument = InputArgument_ as ZeroBondArgument;
            // Base fields are read first, so the keys below overwrite anything it set for them.
            fixedBondArgument.base_editor_build(KeyMap_);

            // NOTIONAL is read as a number, unlike the tenor, which stays raw text.
            fixedBondArgument.NOTIONAL = KeyMap_["NOTIONAL"].ToDouble();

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
        /// A new argument starts at a notional of 1000, a 3M tenor, Act365Fix day count and
        /// compounded rates. The inherited CONST_MATURITY starts on and ROLLOVER starts off.
        /// </summary>
        public class ZeroBondArgument : InputArgument
        {
            public ZeroBondArgument()
            {
                NOTIONAL = 1000;
                MATURITY_TENOR = "3M";
                DAYCOUNTER = DayCounterEnum.Act365Fix;
                COMPOUNDING = Compounding.Compounded;
                CONST_MATURITY = true;
                ROLLOVER = false;
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public double NOTIONAL { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public string MATURITY_TENOR { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(QLNet.DayCounter))]
            public DayCounterEnum DAYCOUNTER { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(Compounding))]
            public Compounding COMPOUNDING { get; set; }

        }
        #endregion
    }
}
