/*
 * Builds instruments the way the template builders do and checks the dates and coupon schedules
 * that come out, all from one fixed reference date. StoreTests also uses Build and BuildInto. In
 * them, load_type fills the builder's template list, the named template is picked from it, and
 * build_instrument writes into the given instance. The bond and swap checks share
 * AssertQuarterlyCoupons, which pins the first two periods, the last end date and the payment
 * dates.
 */
using System;
using System.Linq;
using InstrumentMx;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Instruments
{
    public class TemplateTests
    {
        /// <summary>
        /// Reference date for every instrument built here and in StoreTests; the expected first
        /// coupon end, 2020-04-15, is three months after it.
        /// </summary>
        internal static readonly DateTime Ref = new DateTime(2020, 1, 15);

        // As 004 does it: the instrument's template builder lists its templates, one builds it.
        internal static T Build<T>(string template, DateTime referenceDate) where T : Instrument, new()
        {
            // new T() needs the parameterless constructor the constraint demands; the filled
            // instance comes back through BuildInto.
            return BuildInto(new T(), template, referenceDate);
        }

        /// <summary>
        /// Single throws if the builder lists no template with that name, or more than one; the
        /// same instance is returned, so a caller can rebuild into it.
        /// </summary>
        internal static T BuildInto<T>(T inst, string template, DateTime referenceDate) where T : Instrument
        {
            var builder = inst.get_template_builder();
            builder.load_type();
            builder.InstTemplateList_.Single(t => t.Name_ == template).build_instrument(inst, referenceDate);
            return inst;
        }

        /// <summary>
        /// Expects the first period to run from Ref to 2020-04-15 and the next to start one day
        /// later, on 2020-04-16, so consecutive periods share no day; each payment date must equal
        /// its period end.
        /// </summary>
        static void AssertQuarterlyCoupons(Leg leg, int count, DateTime lastEnd)
        {
            var cfs = leg.CashFlowList_;
            Assert.Equal(count, cfs.Count);
            Assert.Equal(Ref, cfs[0].CalculationStartDate_);
            Assert.Equal(new DateTime(2020, 4, 15), cfs[0].CalculationEndDate_);
            Assert.Equal(new DateTime(2020, 4, 16), cfs[1].CalculationStartDate_);
            Assert.Equal(lastEnd, cfs.Last().CalculationEndDate_);
            Assert.All(cfs, c => Assert.Equal(c.CalculationEndDate_, c.CashFlowDate_));
        }

        /// <summary>
        /// For KRW3Y from 2020-01-15, maturity is 2023-01-15 and 3 years × 4 quarters give 12
        /// coupons; the name is the type name plus "_KRW3Y", for example "FixedBond_KRW3Y".
        /// </summary>
        static void AssertBondTemplate<T>(Func<T, Leg> leg) where T : InstrumentBaseType1, new()
        {
            var bond = Build<T>("KRW3Y", Ref);
            Assert.Equal(typeof(T).Name + "_KRW3Y", bond.Name_);
            Assert.Equal(Ref, bond.EffectiveDate_);
            Assert.Equal(new DateTime(2023, 1, 15), bond.MaturityDate_);
            AssertQuarterlyCoupons(leg(bond), 12, new DateTime(2023, 1, 15));

            // Building the same bond again replaces its coupons.
            BuildInto(bond, "KRW3Y", Ref);
            // Still 12 and not 24, so the coupons of the second build were not appended to those
            // of the first.
            Assert.Equal(12, leg(bond).CashFlowList_.Count);
        }

        [Fact]
        public void FixedBond_template_builds_coupons_and_dates()
        {
            AssertBondTemplate<FixedBond>(b => b.FixedLeg_);
        }

        [Fact]
        public void FloatingBond_template_builds_coupons_and_dates()
        {
            AssertBondTemplate<VanillaFloatingBond>(b => b.FloatingLeg_);
        }

        [Fact]
        public void Swap_template_builds_both_legs_and_dates()
        {
            // KRWIRS2Y runs two years to 2022-01-15 with quarterly periods, so each leg has 8
            // periods, and the floating leg fixes on CD91.
            var swap = Build<VanillaSwap>("KRWIRS2Y", Ref);
            Assert.Equal(Ref, swap.EffectiveDate_);
            Assert.Equal(new DateTime(2022, 1, 15), swap.MaturityDate_);
            Assert.Equal("2Y", swap.MaturityTenor_);
            Assert.Equal("3M", swap.CouponTenor_);
            Assert.Equal("CD91", swap.VanillaFloatingLeg_.IrFixingIndex_.Name_);
            AssertQuarterlyCoupons(swap.FixedLeg_, 8, new DateTime(2022, 1, 15));
            AssertQuarterlyCoupons(swap.VanillaFloatingLeg_, 8, new DateTime(2022, 1, 15));

            // 004 passes DateTime.Now: the reference day itself must open no coupon.
            var now = Build<VanillaSwap>("KRWIRS2Y", Ref.AddHours(13.75));
            // 13.75 hours puts the reference at 13:45 on the same day; the count stays 8, as at
            // midnight, and no period has zero or negative length.
            Assert.Equal(8, now.FixedLeg_.CashFlowList_.Count);
            Assert.All(now.FixedLeg_.CashFlowList_, c => Assert.True(c.CalculationStartDate_ < c.CalculationEndDate_));
        }

        [Fact]
        public void EqIndexOption_template_sets_type_payoff_and_underlying()
        {
            // The template is made here rather than loaded, so new_build_instrument works from
            // these fields alone: Put and 3M from 2020-01-15 give a 2020-04-15 maturity, and the
            // payoff falls on that same day.
            var template = new VanillaEqIndexOption.ThisTemplate
            {
                Name_ = "KS200_Put3M",
                CallPutType_ = VanillaEqIndexOption.OptionTypeEnum.Put,
                Maturity_ = "3M",
                Multiplier_ = 500000,
                UnderlyingIndexName_ = "KOSPI200"
            };
            var option = (VanillaEqIndexOption)template.new_build_instrument(Ref);
            Assert.Equal(VanillaEqIndexOption.OptionTypeEnum.Put, option.OptionType_);
            Assert.Equal(new DateTime(2020, 4, 15), option.MaturityDate_);
            Assert.Equal(option.MaturityDate_, option.PayoffDate_);
            Assert.Equal("KOSPI200", option.EquityFixingIndex_.Name_);
        }

        [Fact]
        public void GetLeg_reads_the_legs_as_the_code_writes_them()
        {
            var swap = Build<VanillaSwap>("KRWIRS2Y", Ref);
            // Leg.GetLeg picks the concrete leg class from the JSON of a serialized leg; each leg
            // must come back as its own type with all 8 periods.
            var fixedLeg = Assert.IsType<FixedLeg>(Leg.GetLeg(JObject.FromObject(swap.FixedLeg_)));
            var floatingLeg = Assert.IsType<VanillaFloatingLeg>(Leg.GetLeg(JObject.FromObject(swap.VanillaFloatingLeg_)));
            Assert.Equal(8, fixedLeg.CashFlowList_.Count);
            Assert.Equal(8, floatingLeg.CashFlowList_.Count);
        }
    }
}
