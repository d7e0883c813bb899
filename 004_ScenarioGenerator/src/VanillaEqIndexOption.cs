/*
 * Defines the vanilla equity index option calculation: its input, common-output and
 * per-currency-output argument types, and two model value references for rate and volatility. The
 * constructor fixes the type, section and parameter mode and creates the instrument. setParent
 * then ties the references to the owning scenario's sections. build_contents and editor_build pass
 * the shared block to the generic base helpers with the three nested types, then handle Rf_ and
 * Sigma_ in the same order.
 */
using System;
using System.Text;
using InstrumentMx;
using Newtonsoft.Json.Linq;
using QLNet;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class VanillaEqIndexOption : Calculation
    {
        public class ThisInputArgument : InputArgument
        { 
            public ThisInputArgument()
            {
            }
        }

        /// <summary>
        /// Only Delta is requested by default; each flag's OutputArgument attribute carries its
        /// display label.
        /// </summary>
        public class ThisCommonOutputArgument : CommonOutputArgument
        {
            public ThisCommonOutputArgument()
            { 
                DELTA_OUTPUT = true;
                GAMMA_OUTPUT = false;
                VEGA_OUTPUT = false;
                THETA_OUTPUT = false;
                RHO_OUTPUT = false;
            }

            [Section.Input(InputKeyValue._Type.Value, typeof(double)), Section.OutputArgument("Delta")]
            public bool DELTA_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double)), Section.OutputArgument("Gamma")]
            public bool GAMMA_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double)), Section.OutputArgument("Vega")]
            public bool VEGA_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double)), Section.OutputArgument("Theta")]
            public bool THETA_OUTPUT { get; set; }
            [Section.Input(InputKeyValue._Type.Value, typeof(double)), Section.OutputArgument("Rho")]
            public bool RHO_OUTPUT { get; set; }
        }

        public class ThisCurrencyOutputArgument : CurrencyOutputArgument
        {
            public ThisCurrencyOutputArgument()
            {
            }
        }

        /// <summary>
        /// Rate reference; setParent gives it the scenario's processes section.
        /// </summary>
        public ModelValueRef Rf_ { get; set; }

        public ModelValueRef Sigma_ { get; set; }

        public VanillaEqIndexOption() : base()
        {
            SectionName_ = "VanillaEqIndexOption";
            Name_ = "VanillaEqIndexOption";
            CalculationName_ = "Vanilla Equity Option";
            Calc_Type_ = CalcType.VanillaEqIndexOption;
            // Starts in Model mode, in which VanillaEqIndexOptionView hides the Rf and Sigma
            // editors.
            ParaType_ = _ParaType.Model;

            Instrument_ = new InstrumentMx.VanillaEqIndexOption();
            InputArgument_ = new ThisInputArgument();
            CommonOuputArgument_ = new ThisCommonOutputArgument();
            // Default is the currency for which CurrencyOutputArgumentView locks the Value output
            // on.
            DefaultCurrencyOuputArgument_ = new ThisCurrencyOutputArgument() { Currency_ = "Default" };

            Rf_ = new ModelValueRef() { Name_ = "Rf" };
            Sigma_ = new ModelValueRef() { Name_ = "Sigma" };
        }
        /// <summary>
        /// Requires section.Parent_ to be a ScenarioInfo; otherwise the as-cast yields null and the
        /// calls throw NullReferenceException. Both references get the same processes section.
        /// </summary>
        public override void setParent(ScenarioGenerator.Section section)
        {
            Parent_ = section;
            ExchangesSection_ = (section.Parent_ as ScenarioInfo).exchangesSection();
            Rf_.ProcessesSection_ = (section.Parent_ as ScenarioInfo).processesSection();
            Sigma_.ProcessesSection_ = (section.Parent_ as ScenarioInfo).processesSection();
        }

        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            var strBuilder = new StringBuilder();

            // The base block comes first, then Rf_ and Sigma_, the same order editor_build reads
            // them in.
            strBuilder.AppendLine(base_build_contents<ThisInputArgument, ThisCommonOutputArgument, ThisCurrencyOutputArgument>(buildError));
            strBuilder.AppendLine(Rf_.build_contents(buildError));
            strBuilder.AppendLine(Sigma_.build_contents(buildError));

            return strBuilder.ToString();
        }

        public override System.Windows.Controls.Control view()
        {
            var view = new VanillaEqIndexOptionView();
            view.read_calc(this);
            return view;
        }

        public override void editor_build()
        {
            base_editor_build<ThisInputArgument, ThisCommonOutputArgument, ThisCurrencyOutputArgument>();
            Rf_.editor_build(KeyMap_);
            Sigma_.editor_build(KeyMap_);
        }

        public override void load_from_json(JObject json)
        {
        }

        public override Control new_view()
        {
            var view = new VanillaEqIndexOptionView();
            view.read_calc(this);
            return view;
        }

        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new NotImplementedException();
        }
    }
}
