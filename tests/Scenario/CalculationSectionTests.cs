/*
 * Writes calculation sections of the scenario text, reads them back, and checks that the inputs
 * set in the editor survive. RoundTrip drops the bracketed header and the line breaks and feeds
 * the body to read_input on a fresh object of the same type. editor_build then turns the keys it
 * read back into typed arguments. One test parses several sections at once through the calculation
 * tag's section splitter. The calculations that rest on an instrument run in a second class, which
 * points the shared working paths at a temporary folder, because their sections name a saved
 * instrument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// A calculation section is written with build_contents, parsed as a section of the scenario
    /// text, and read back with editor_build.
    /// </summary>
    public class CalculationSectionTests
    {
        internal static T RoundTrip<T>(T calc) where T : Calculation, new()
        {
            // BuildError is a fresh collector each time, so nothing reported by one build reaches
            // another.
            string text = calc.build_contents(new BuildError());
            // Everything up to and including the first ']' is dropped; if there is none, IndexOf
            // gives −1 and the whole text is kept.
            string body = text.Substring(text.IndexOf(']') + 1).Replace(Environment.NewLine, "");
            // A new instance, so nothing passes from calc to back except through the text.
            var back = new T();
            back.read_input(body);
            back.editor_build();
            return back;
        }

        [Fact]
        public void Zero_bond_keeps_its_notional_category_and_compounding()
        {
            // Every field here is given a value, so a value lost in the text shows up as a
            // mismatch.
            var zb = new ZeroBond() { Name_ = "ZB1", ModelCategory_ = ModelCategoryEnum.InterestRate };
            var arg = (ZeroBond.ZeroBondArgument)zb.InputArgument_;
            arg.NOTIONAL = 2500;
            arg.MATURITY_TENOR = "2Y";
            arg.COMPOUNDING = ScenarioGenerator.Compounding.Continuous;

            var back = RoundTrip(zb);
            var backArg = (ZeroBond.ZeroBondArgument)back.InputArgument_;

            Assert.Equal("ZB1", back.Name_);
            Assert.Equal(ModelCategoryEnum.InterestRate, back.ModelCategory_);
            Assert.Equal(2500, backArg.NOTIONAL);
            Assert.Equal("2Y", backArg.MATURITY_TENOR);
            Assert.Equal(ScenarioGenerator.Compounding.Continuous, backArg.COMPOUNDING);
        }

        [Fact]
        public void Fixed_bond_and_discount_factor_keep_their_type_and_inputs()
        {
            var fb = new FixedBond() { Name_ = "FB1" };
            var arg = (FixedBond.FixedBondArgument)fb.InputArgument_;
            arg.COUPON_RATE = 0.045;
            arg.COUPON_TENOR = "6M";

            var back = RoundTrip(fb);
            Assert.Equal(Calculation.CalcType.FixedBond, back.Calc_Type_);
            Assert.Equal(0.045, ((FixedBond.FixedBondArgument)back.InputArgument_).COUPON_RATE);
            Assert.Equal("6M", ((FixedBond.FixedBondArgument)back.InputArgument_).COUPON_TENOR);

            var df = RoundTrip(new DiscountFactor() { Name_ = "DF1" });
            Assert.Equal(Calculation.CalcType.DiscountFactor, df.Calc_Type_);
            // NOTIONAL is never set here, so the 1 that comes back is the value DiscountFactor
            // writes by itself, through a ZeroBondArgument.
            Assert.Equal(1, ((ZeroBond.ZeroBondArgument)df.InputArgument_).NOTIONAL);
        }

        [Fact]
        public void Forward_rate_and_equity_option_sections_read_back_their_inputs()
        {
            var fr = new ForwardRate() { Name_ = "FWD1" };
            var frArg = (ForwardRate.ForwardRateArgument)fr.InputArgument_;
            frArg.START_TENOR = "1Y";
            frArg.MATURITY_TENOR = "3M";
            frArg.COMPOUNDING = ScenarioGenerator.Compounding.Simple;
            var frBack = (ForwardRate.ForwardRateArgument)RoundTrip(fr).InputArgument_;
            Assert.Equal("1Y", frBack.START_TENOR);
            Assert.Equal("3M", frBack.MATURITY_TENOR);
            Assert.Equal(ScenarioGenerator.Compounding.Simple, frBack.COMPOUNDING);

            // Custom parameter type with only Rf_ set; Sigma_ is left as it is and reads back as
            // "None".
            var opt = new VanillaEqOption() { Name_ = "OPT1", ParaType_ = Calculation._ParaType.Custom };
            opt.Rf_.ModelName_ = "KOSPI200";
            var optArg = (VanillaEqOption.VanillaEqOptionArgument)opt.InputArgument_;
            optArg.CONTRACTNUM = 3;
            optArg.MULTIPLIER = 250000;
            // Maturity and payoff are four days apart, so a swap of the two fields would fail.
            optArg.MATURITY_DATE = new DateTime(2025, 6, 12);
            optArg.PAYOFF_DATE = new DateTime(2025, 6, 16);
            optArg.OPTION_TYPE = "PUT";
            optArg.STRIKE = "310";
            var optBack = RoundTrip(opt);
            Assert.Equal(Calculation._ParaType.Custom, optBack.ParaType_);
            Assert.Equal("KOSPI200", optBack.Rf_.ModelName_);
            Assert.Equal("None", optBack.Sigma_.ModelName_);
            var optBackArg = (VanillaEqOption.VanillaEqOptionArgument)optBack.InputArgument_;
            Assert.Equal(3, optBackArg.CONTRACTNUM);
            Assert.Equal(250000, optBackArg.MULTIPLIER);
            Assert.Equal(new DateTime(2025, 6, 12), optBackArg.MATURITY_DATE);
            Assert.Equal(new DateTime(2025, 6, 16), optBackArg.PAYOFF_DATE);
            Assert.Equal("PUT", optBackArg.OPTION_TYPE);
            Assert.Equal("310", optBackArg.STRIKE);
        }

        /// <summary>
        /// The parser's section split and type choice (CalculationInfoTag.get_section); its
        /// read_input also reports missing keys to MainWindow's output pane, which needs WPF.
        /// </summary>
        class CalculationTagSections : CalculationInfoTag
        {
            /// <summary>
            /// Exposes get_section, which splits joined section text and makes each section as the
            /// calculation type it names.
            /// </summary>
            public List<Section> Sections(string text) { return get_section(text); }
        }

        /// <summary>
        /// The [CALCULATION] sections of a scenario text come back from the parser as the types
        /// that wrote them, with their inputs.
        /// </summary>
        [Fact]
        public void Calculation_sections_parse_back_as_the_types_that_wrote_them()
        {
            var spot = new SpotRate() { Name_ = "SPOT1" };
            ((SpotRate.SpotRateArgument)spot.InputArgument_).MATURITY_TENOR = "1Y";
            var fwd = new EqForward() { Name_ = "EQFWD1" };
            var fwdArg = (EqForward.EqForwardArgument)fwd.InputArgument_;
            fwdArg.MATURITY_TENOR = "6M";
            fwdArg.STRIKE = "105";
            fwdArg.DAYCOUNTER = DayCounterEnum.Act360;
            var zb = new ZeroBond() { Name_ = "ZB1" };

            // The three sections are joined without separators and with line breaks removed before
            // the parser sees them.
            List<Section> sections = new CalculationTagSections().Sections((spot.build_contents(new BuildError())
                + fwd.build_contents(new BuildError()) + zb.build_contents(new BuildError())).Replace(Environment.NewLine, ""));

            // Sections come back in the order they were written; editor_build is needed before the
            // typed argument holds values.
            var spotBack = Assert.IsType<SpotRate>(sections[0]);
            spotBack.editor_build();
            Assert.Equal("1Y", ((SpotRate.SpotRateArgument)spotBack.InputArgument_).MATURITY_TENOR);

            var fwdBack = Assert.IsType<EqForward>(sections[1]);
            fwdBack.editor_build();
            Assert.Equal(Calculation.CalcType.EqForward, fwdBack.Calc_Type_);
            var fwdBackArg = (EqForward.EqForwardArgument)fwdBack.InputArgument_;
            Assert.Equal("6M", fwdBackArg.MATURITY_TENOR);
            Assert.Equal("105", fwdBackArg.STRIKE);
            Assert.Equal(DayCounterEnum.Act360, fwdBackArg.DAYCOUNTER);

            // The ZeroBond is checked for its type only.
            Assert.IsType<ZeroBond>(sections[2]);
        }
    }

    /// <summary>
    /// Calculations over a 001 instrument: the section names the instrument, which is saved under
    /// InstrumentMx's working path on build and loaded by that name on reading.
    /// </summary>
    [Collection("InstrumentMxWorkingPath")]
    public class InstrumentCalculationSectionTests
    {
        [Fact]
        public void Floating_bond_swap_and_index_option_keep_their_category_and_output_flags()
        {
            string dir = ScenarioTestFiles.NewDir("calc_instruments");
            // The same folder serves as the instrument working path and the calculation path, so
            // instruments saved during a build are found again when the section is read.
            InstrumentMx.SystemVariables.WorkingPath_ = dir + Path.DirectorySeparatorChar;
            SystemVariable.CalculationPath_ = dir;
            try
            {
                var frn = new FloatingBond() { Name_ = "FRN1", ModelCategory_ = ModelCategoryEnum.InterestRate };
                // The instrument takes the calculation's name, because the section refers to the
                // instrument by that name.
                frn.Instrument_.Name_ = "FRN1";
                ((FloatingBond.FloatingBondArgument)frn.InputArgument_).DV01_OUTPUT = true;
                var frnBack = CalculationSectionTests.RoundTrip(frn);
                Assert.Equal(ModelCategoryEnum.InterestRate, frnBack.ModelCategory_);
                Assert.True(((FloatingBond.FloatingBondArgument)frnBack.InputArgument_).DV01_OUTPUT);
                Assert.Equal("FRN1", frnBack.Instrument_.Name_);

                var swap = new VanillaSwap() { Name_ = "IRS1", ModelCategory_ = ModelCategoryEnum.InterestRate };
                swap.Instrument_.Name_ = "IRS1";
                ((InstrumentMx.VanillaSwap)swap.Instrument_).MaturityTenor_ = "7Y";
                ((VanillaSwap.ThisCommonOutputArgument)swap.CommonOuputArgument_).MODDURATION_OUTPUT = true;
                // One extra currency output with DV01 off and vega on; each flag is checked
                // separately when it comes back.
                swap.CurrencyOuputArgumentList_.Add(new VanillaSwap.ThisCurrencyOutputArgument() { Currency_ = "USD", DV01_OUTPUT = false, VEGA_OUTPUT = true });
                var swapBack = CalculationSectionTests.RoundTrip(swap);
                Assert.Equal(Calculation.CalcType.VanillaSwap, swapBack.Calc_Type_);
                Assert.Equal(ModelCategoryEnum.InterestRate, swapBack.ModelCategory_);
                // 7Y was set only on the instrument, so it comes back through the saved
                // instrument, which the section names.
                Assert.Equal("7Y", ((InstrumentMx.VanillaSwap)swapBack.Instrument_).MaturityTenor_);
                Assert.True(((VanillaSwap.ThisCommonOutputArgument)swapBack.CommonOuputArgument_).MODDURATION_OUTPUT);
                var usd = (VanillaSwap.ThisCurrencyOutputArgument)Assert.Single(swapBack.CurrencyOuputArgumentList_);
                Assert.Equal("USD", usd.Currency_);
                Assert.False(usd.DV01_OUTPUT);
                Assert.True(usd.VEGA_OUTPUT);

                // editor_build needs ExchangesSection_, whose constructor needs WPF; the common
                // outputs are read here as base_editor_build reads them.
                var opt = new VanillaEqIndexOption() { Name_ = "EQIO1" };
                opt.Instrument_.Name_ = "EQIO1";
                var common = (VanillaEqIndexOption.ThisCommonOutputArgument)opt.CommonOuputArgument_;
                common.DELTA_OUTPUT = false;
                common.GAMMA_OUTPUT = true;
                string text = opt.build_contents(new BuildError());
                var section = new Section();
                // A plain Section parses the key map without the editor_build of any calculation
                // type.
                section.read_input(text.Substring(text.IndexOf(']') + 1).Replace(Environment.NewLine, ""));

                var backCommon = new VanillaEqIndexOption.ThisCommonOutputArgument();
                // Reads the common output flags from the key map; with DELTA off and GAMMA on, a
                // swapped or ignored key fails one of the two asserts.
                backCommon.editor_build<VanillaEqIndexOption.ThisCommonOutputArgument>(section.KeyMap_);
                Assert.False(backCommon.DELTA_OUTPUT);
                Assert.True(backCommon.GAMMA_OUTPUT);
            }
            finally
            {
                // Only the InstrumentMx path is reset, to ".", the same value that
                // StoreTests.Dispose sets.
                InstrumentMx.SystemVariables.WorkingPath_ = ".";
            }
        }
    }
}
