using System;
using System.Collections.Generic;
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
        static T RoundTrip<T>(T calc) where T : Calculation, new()
        {
            string text = calc.build_contents(new BuildError());
            string body = text.Substring(text.IndexOf(']') + 1).Replace(Environment.NewLine, "");
            var back = new T();
            back.read_input(body);
            back.editor_build();
            return back;
        }

        [Fact]
        public void Zero_bond_keeps_its_notional_category_and_compounding()
        {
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
            Assert.Equal(1, ((ZeroBond.ZeroBondArgument)df.InputArgument_).NOTIONAL);
        }

        [Fact]
        public void Forward_rate_and_equity_option_sections_read_back_their_inputs()
        {
            var fr = new ForwardRate() { Name_ = "FWD1" };
            var frArg = (ForwardRate.ForwardRateArgument)fr.InputArgument_;
            frArg.MATURITY_TENOR = "3M";
            frArg.COMPOUNDING = ScenarioGenerator.Compounding.Simple;
            var frBack = (ForwardRate.ForwardRateArgument)RoundTrip(fr).InputArgument_;
            Assert.Equal("3M", frBack.MATURITY_TENOR);
            Assert.Equal(ScenarioGenerator.Compounding.Simple, frBack.COMPOUNDING);

            var opt = new VanillaEqOption() { Name_ = "OPT1", ParaType_ = Calculation._ParaType.Custom };
            opt.Rf_.ModelName_ = "KOSPI200";
            var optBack = RoundTrip(opt);
            Assert.Equal(Calculation._ParaType.Custom, optBack.ParaType_);
            Assert.Equal("KOSPI200", optBack.Rf_.ModelName_);
            Assert.Equal("None", optBack.Sigma_.ModelName_);
        }
    }
}
