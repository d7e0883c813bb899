/*
 * Models a floating-rate bond whose floating leg follows the bond's notional, with a nested
 * template that regenerates the leg's coupons. Unlike the fixed bond, its constructor attaches no
 * commands. build_instrument advances the reference date by Maturity_ for the maturity and builds
 * a QLNet schedule stepped by CouponTenor_. It then resets the leg with a new fixing index,
 * gearing 1 and spread 0, and adds one floating coupon per schedule date after the reference date.
 */
using QLNet;
using System;
using System.ComponentModel;
using System.Windows;

namespace InstrumentMx
{
    public class VanillaFloatingBond : InstrumentBaseType1
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "floating_leg", Order = 2)]
        public VanillaFloatingLeg FloatingLeg_ { get; set; }
        public VanillaFloatingBond()
        {
            this.Notional_ = UserVariables.CurrencyUnit.Eok;
            this.Currency_ = CurrencyEnum.KRW;
            this.EffectiveDate_ = DateTime.Now;
            this.MaturityDate_ = DateTime.Now.AddYears(3);
            this.InstType_ = InstrumentTypeEum.VanillaFloatingBond;
            // Attached after the default notional is assigned, which keeps the handler from
            // running before FloatingLeg_ exists on the next line.
            this.PropertyChanged += VanillaFloatingBond_PropertyChanged;
            this.FloatingLeg_ = new VanillaFloatingLeg();
        }

        /// <summary>
        /// Copies every later notional change into the leg; any other property name is ignored.
        /// </summary>
        void VanillaFloatingBond_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyname = e.PropertyName;
            if (propertyname == "Notional_")
            {
                FloatingLeg_.Notional_ = Notional_;
            }
        }

        /// <summary>
        /// Copies the header fields and the floating leg with its coupons; other instrument types
        /// are ignored.
        /// </summary>
        public override void Copy(Instrument inst)
        {
            VanillaFloatingBond fb = inst as VanillaFloatingBond;
            if (fb == null) { return; }
            this.Name_ = fb.Name_;
            this.Notional_ = fb.Notional_;
            this.Currency_ = fb.Currency_;
            this.EffectiveDate_ = fb.EffectiveDate_;
            this.MaturityDate_ = fb.MaturityDate_;
            // Copies into the leg object already held rather than replacing the reference.
            this.FloatingLeg_.Copy(fb.FloatingLeg_);
        }

        public override InstrumentTemplateBulder get_template_builder()
        {
            return new VanillaFloatingBondTemplateBuilder();
        }

        public class ThisTemplate : Instrument.Template
        {
            public string Maturity_
            { get; set; }

            public string CouponTenor_
            { get; set; }

            public string Calendar_
            { get; set; }

            public string Currency_
            { get; set; }

            public int PayoffDays_
            { get; set; }

            public BusinessDayConvention BusinessDayConvention_
            { get; set; }

            public BusinessDayConvention TerminationBusinessDayConvention_
            { get; set; }

            public DateGeneration.Rule GenerationRule_
            { get; set; }

            /// <summary>
            /// A non-VanillaFloatingBond inst becomes null through the as-cast and the next line
            /// throws. The KRW3Y template names the bond "VanillaFloatingBond_KRW3Y".
            /// </summary>
            public override void build_instrument(Instrument inst, DateTime referenceDate)
            {
                var _Instrument = inst as VanillaFloatingBond;
                _Instrument.Name_ = _Instrument.InstType_.ToString() + @"_" + this.Name_;
                _Instrument.Notional_ = UserVariables.CurrencyUnit.Eok;
                _Instrument.Currency_ = CurrencyEnum.KRW;
                DaycounterEnum daycounter_ = DaycounterEnum.Act365F;

                // Every day is a business day under NullCalendar, so payment offsets count
                // calendar days and the conventions never shift a date.
                Calendar calendar = new NullCalendar();
                var primary_tenor = new Period(1, TimeUnit.Days);
                var payoffdaysts = new Period(this.PayoffDays_, TimeUnit.Days);

                var maturity_period = new Period(Maturity_);
                var schedule_period = new Period(CouponTenor_);

                var effectiveDate = referenceDate;
                var terminationDate = (DateTime)calendar.advance((Date)referenceDate, maturity_period);
                _Instrument.EffectiveDate_ = effectiveDate;
                _Instrument.MaturityDate_ = terminationDate;

                // End-of-month is off and no stub dates are given; a 3Y span in 3M steps yields 13
                // dates starting at the reference date.
                Schedule schedule = new Schedule((Date)effectiveDate,
                    (Date)terminationDate,
                    schedule_period,
                    calendar,
                    BusinessDayConvention_,
                    TerminationBusinessDayConvention_,
                    GenerationRule_,
                    false, null, null);

                var schedulelist = schedule.dates();
                var last_date = effectiveDate;

                // The list is cleared so rebuilding the same instrument does not add a second set.
                VanillaFloatingLeg l = _Instrument.FloatingLeg_;
                l.CashFlowList_.Clear();
                l.Notional_ = _Instrument.Notional_;
                l.Currency_ = _Instrument.Currency_;
                // Each build gives the leg a fresh default fixing index, dropping whichever one it
                // held.
                l.IrFixingIndex_ = new IrFixingIndex();
                l.Gearing_ = 1;
                l.Spread_ = 0;
                l.Daycounter_ = daycounter_;
                foreach (var date in schedulelist)
                {
                    // The first schedule date equals the reference date and is skipped, so the 13
                    // dates produce 12 coupons.
                    if ((DateTime)date <= referenceDate) { continue; }
                    var fc = new VanillaFloatingCoupon();
                    fc.CalculationStartDate_ = last_date;
                    fc.CalculationEndDate_ = (DateTime)date;
                    fc.CashFlowDate_ = (DateTime)calendar.advance(date, payoffdaysts);
                    l.CashFlowList_.Add(fc);
                    // The next period begins one day after this one ends.
                    last_date = (DateTime)(date + 1);
                }
            }

            /// <summary>
            /// Creates a new bond and fills it from this template.
            /// </summary>
            public override Instrument new_build_instrument(DateTime referenceDate)
            {
                VanillaFloatingBond new_instrument = new VanillaFloatingBond();
                this.build_instrument(new_instrument, referenceDate);
                return new_instrument;
            }
        }
    }
}
