/*
 * Describes a vanilla swap calculation whose output choices come in two parts: one
 * ThisCommonOutputArgument and a list of ThisCurrencyOutputArgument blocks, one per currency.
 * build_contents writes the [CALCULATION] header lines and saves the instrument. It then appends
 * the input block, the common block and each currency block in list order. editor_build reads the
 * header keys, loads the instrument by reference name, fills the input and common arguments, and
 * rebuilds the currency list from KeyMap_. view shows the instrument through VanillaSwapView.
 */
using InstrumentMx;
using InstrumentMxWpf;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class VanillaSwap : Calculation
    {
        #region Constructor

        /// <summary>
        /// No ModelCategory_ is chosen here; it holds the base class's value until editor_build
        /// reads one.
        /// </summary>
        public VanillaSwap()
        {
            Name_ = "VanillaSwap";
            SectionName_ = "VanillaSwap";
            CalculationName_ = "Vanilla Swap";
            Calc_Type_ = CalcType.VanillaSwap;

            Instrument_ = new InstrumentMx.VanillaSwap();
            InputArgument_ = new ThisInputArgument();
            CommonOuputArgument_ = new ThisCommonOutputArgument();
        }
        #endregion

        #region Build 

        /// <summary>
        /// Unlike the other calculations, this method does not run default_value_build before
        /// writing the lines.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + Calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            sb.AppendLine("INSTRUMENT_REFNAME=" + Instrument_.Name_.ToUpper() + ";");

            Instrument_save();

            sb.AppendLine(InputArgument_.build_contents<ThisInputArgument>(buildError));
            sb.AppendLine(CommonOuputArgument_.build_contents<ThisCommonOutputArgument>(buildError));

            // An empty list adds no currency block.
            foreach (CurrencyOutputArgument output in CurrencyOuputArgumentList_)
            {
                sb.AppendLine(output.build_contents<ThisCurrencyOutputArgument>(buildError));
            }

            return sb.ToString();
        }
        #endregion

        #region Loading

        public override System.Windows.Controls.Control view()
        {
            VanillaSwapView view = new VanillaSwapView();
            view.read_calc(this);
            return view;
        }

        #endregion

        #region Editor Build

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Calc_Type_ =  KeyMap_["CALC_TYPE"].ToEnum<CalcType>();
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();
            Instrument_.load(KeyMap_["INSTRUMENT_REFNAME"].Value_);

            ThisInputArgument fixedBondArgument = InputArgument_ as ThisInputArgument;
            fixedBondArgument.base_editor_build(KeyMap_);
            // The common block is read before the loop below, and that loop skips its
            // OUTPUT_COMMON key.
            CommonOuputArgument_.editor_build<ThisCommonOutputArgument>(KeyMap_);

            // Every other OUTPUT_ key is a currency block, named by the text after OUTPUT_.
            CurrencyOuputArgumentList_.Clear();
            // The list was cleared just above, so calling editor_build again rebuilds the blocks
            // instead of adding duplicates. The blocks come in the order in which KeyMap_ lists
            // its keys.
            foreach (var key in KeyMap_.Keys)
            {
                // OUTPUT_COMMON is left out so it is not read as a currency named COMMON.
                if (key.StartsWith("OUTPUT_") && key != "OUTPUT_COMMON")
                {
                    // "OUTPUT_" is seven characters long, so Substring(7) leaves only the
                    // currency: "OUTPUT_USD" gives "USD".
                    var output = new ThisCurrencyOutputArgument() { Currency_ = key.Substring(7) };
                    output.editor_build<ThisCurrencyOutputArgument>(KeyMap_);
                    CurrencyOuputArgumentList_.Add(output);
                }
            }
        }
        #endregion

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


        #region CalculationArgument

        /// <summary>
        /// Declares no properties of its own.
        /// </summary>
        public class ThisInputArgument : InputArgument
        {
            public ThisInputArgument()
            {
            }
        }

        /// <summary>
        /// Both duration flags start false, so a new swap asks for no durations.
        /// </summary>
        public class ThisCommonOutputArgument : Calculation.CommonOutputArgument
        {
            public ThisCommonOutputArgument()
            {
                MACDURATION_OUTPUT = false;
                MODDURATION_OUTPUT = false;
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Modified Duration")]
            public bool MODDURATION_OUTPUT { get; set; }
            [Section.OutputArgument("Macaulay Duration")]
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public bool MACDURATION_OUTPUT { get; set; }
            
        }

        /// <summary>
        /// Only DV01 starts on; Convexity, Vega and Theta take the bool default, false. Currency_,
        /// set in editor_build, tells the blocks apart.
        /// </summary>
        public class ThisCurrencyOutputArgument : Calculation.CurrencyOutputArgument
        {
            public ThisCurrencyOutputArgument()
            {
                DV01_OUTPUT = true;
            }
            [Section.OutputArgument("DV01")]
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public bool DV01_OUTPUT { get; set; }
            [Section.OutputArgument("Convexity")]
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public bool CONVEXITY_OUTPUT { get; set; }
            [Section.OutputArgument("Vega")]
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public bool VEGA_OUTPUT { get; set; }
            [Section.OutputArgument("Theta")]
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            public bool THETA_OUTPUT { get; set; }
        }

        #endregion
    }
}
