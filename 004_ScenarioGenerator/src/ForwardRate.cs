/*
 * Describes a forward rate calculation in the interest-rate category. build_contents writes NAME,
 * CALC_TYPE, PARA_TYPE and MODEL_CATEGORY lines under a [CALCULATION] header, then the
 * ForwardRateArgument text. editor_build reads NAME, CALC_TYPE and MODEL_CATEGORY back from
 * KeyMap_ and fills the argument, base fields first. view returns a ForwardRateView.
 */
using QLNet;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class ForwardRate : Calculation
    {
        #region Constructor

        /// <summary>
        /// Name_ is not set here, so NAME is written with whatever value the base class holds until
        /// editor_build reads one.
        /// </summary>
        public ForwardRate()
        {
            SectionName_ = "ForwardRate";
            CalculationName_ = "Forward Rate";
            Calc_Type_ = CalcType.ForwardRate;
            ModelCategory_ = ModelCategoryEnum.InterestRate;
            InputArgument_ = new ForwardRateArgument();
        }

        #endregion

        #region Build 

         public override string build_contents(BuildError buildError)
        {
            // default_value_build runs before any value is read into the text.
            default_value_build();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + this.Calc_Type_.ToString().ToUpper() + ";");
            // editor_build reads no PARA_TYPE key, so ParaType_ is not restored from this text.
            sb.AppendLine("PARA_TYPE=" + this.ParaType_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + this.ModelCategory_.ToString().ToUpper() + ";");

            sb.AppendLine(InputArgument_.build_contents<ForwardRateArgument>(buildError));

            return sb.ToString();
        }

        #endregion

        #region Loading

        public override System.Windows.Controls.Control view()
        {
            ForwardRateView view = new ForwardRateView();
            view.read_calc(this);

            return view;
        }

        #endregion

        #region Editor Build

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // Case is ignored, which matches the upper-cased CALC_TYPE that build_contents writes.
            Calc_Type_ = (CalcType)Enum.Parse(Calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum> ();

            // The as cast yields null if InputArgument_ holds another type, and the calls below
            // would then throw.
            ForwardRateArgument arguemnt = InputArgument_ as ForwardRateArgument;

            // Base fields are read first, so the four keys below overwrite anything it set for
            // them.
            arguemnt.base_editor_build(KeyMap_);

            // The tenors are kept as raw text, for example "3M", with no parsing.
            arguemnt.START_TENOR = KeyMap_["START_TENOR"].Value_;
            arguemnt.MATURITY_TENOR = KeyMap_["MATURITY_TENOR"].Value_;
            arguemnt.DAYCOUNTER = KeyMap_["DAYCOUNTER"].ToEnum<DayCounterEnum>();
            arguemnt.COMPOUNDING = ConvertUtil.ToCompounding(KeyMap_["COMPOUNDING"].Value_);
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
        /// The constructor sets no defaults. Both tenors stay null until editor_build or the caller
        /// fills them, and DAYCOUNTER and COMPOUNDING start at their enums' default value.
        /// </summary>
        public class ForwardRateArgument : InputArgument
        {
            public ForwardRateArgument()
            {
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(string))]
            public string START_TENOR { get; set; }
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
