/*
 * Describes a floating bond calculation as a Calculation subclass. The constructor fixes its names
 * and CalcType and sets up a FloatingBondArgument and a VanillaFloatingBond instrument.
 * build_contents writes these as "KEY=value;" lines under a [CALCULATION] header and then appends
 * the argument's text. editor_build reads the same keys back from KeyMap_ and loads the instrument
 * by its reference name. view returns a FloatingBondView that holds this object.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using QLNet;

namespace ScenarioGenerator
{
    public class FloatingBond : Calculation
    {
        /// <summary>
        /// ModelCategory_ is not set here, so it keeps the base value until editor_build reads
        /// MODEL_CATEGORY.
        /// </summary>
        public FloatingBond()
        {
            Name_ = "FloatingBond";
            SectionName_ = "FloatingBond";
            CalculationName_ = "Floating Bond";
            Calc_Type_ = CalcType.FloatingBond;

            InputArgument_ = new FloatingBondArgument();
            Instrument_ = new InstrumentMx.VanillaFloatingBond();
        }
        /// <summary>
        /// CalcType.FloatingBond is written as "CALC_TYPE=FLOATINGBOND;", which is the spelling
        /// casting_section maps back to FloatingBond.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + Calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            sb.AppendLine("INSTRUMENT_REFNAME=" + Instrument_.Name_.ToUpper() + ";");

            // Building also saves the instrument, so this method does more than return text.
            Instrument_save();

            sb.AppendLine(InputArgument_.build_contents<FloatingBondArgument>(buildError));

            return sb.ToString();
        }
        public override System.Windows.Controls.Control view()
        {
            FloatingBondView view = new FloatingBondView();
            view.read_calc(this);
            return view;
        }
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            // Parsing ignores case, which is needed because build_contents writes the name in
            // upper case.
            Calc_Type_ = (CalcType)Enum.Parse(Calc_Type_.GetType(), KeyMap_["CALC_TYPE"].Value_, true);
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();

            Instrument_.load(KeyMap_["INSTRUMENT_REFNAME"].Value_);

            // The as cast yields null if InputArgument_ holds another type, and the next line
            // would then throw.
            FloatingBondArgument fixedBondArgument = InputArgument_ as FloatingBondArgument;
            fixedBondArgument.base_editor_build(KeyMap_);
            fixedBondArgument.editor_build<FloatingBondArgument>(KeyMap_);
        }

        public override void load_from_json(JObject json) 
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

        /// <summary>
        /// Holds six boolean output switches, each with a display name in its OutputArgument
        /// attribute. The constructor sets none of them, so all start false.
        /// </summary>
        public class FloatingBondArgument : InputArgument
        {
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Modified Duration")]
            public bool MODDURATION_OUTPUT {get; set;}
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Macaulay Duration")]
            public bool MACDURATION_OUTPUT {get; set;}
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("DV01")]
            public bool DV01_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Convexity")]
            public bool CONVEXITY_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Vega")]
            public bool VEGA_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double))]
            [Section.OutputArgument("Theta")]
            public bool THETA_OUTPUT { get; set; }
        }
    }
}
