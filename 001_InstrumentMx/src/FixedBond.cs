/*
 * Models a fixed-rate bond whose fixed leg follows the bond's notional, plus a nested template
 * that fills a bond with a generated coupon schedule. The constructor sets default values and
 * subscribes the notional handler. It then creates the leg and attaches a new-instrument command
 * tied to FixedBondTemplateBuilder and a load command owned by this bond. build_instrument
 * advances a reference date by the Maturity_ tenor to get the maturity and builds a QLNet schedule
 * at the CouponTenor_ step. Each schedule date after the reference date becomes a fixed coupon on
 * the bond's leg.
 */
using QLNet;
using System;
using System.ComponentModel;
using System.Windows;

namespace InstrumentMx
{
    public class FixedBond : InstrumentBaseType1
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "fixed_leg", Order = 2)]
        public FixedLeg FixedLeg_ { get; set; }
        public FixedBond()
        {
            this.Notional_ = UserVariables.CurrencyUnit.Eok;
            this.Currency_ = CurrencyEnum.KRW;
            this.EffectiveDate_ = DateTime.Now;
            this.MaturityDate_ = DateTime.Now.AddYears(3);
            this.InstType_ = InstrumentTypeEum.FixedBond;
            // Subscribed after the default notional is set, so that assignment does not reach the
            // handler while FixedLeg_ is still null.
            this.PropertyChanged += FixedBond_PropertyChanged;
            this.FixedLeg_ = new FixedLeg();

            this.NewInstCommand_ = new NewInstTCommand<FixedBond, FixedBondTemplateBuilder>();
            this.LoadInstCommand_ = new LoadInstTCommand<FixedBond>(this);
        }

        /// <summary>
        /// Pushes each later Notional_ change down to the leg; other property names are ignored.
        /// </summary>
        void FixedBond_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyname = e.PropertyName;
            if (propertyname == "Notional_")
            {
                FixedLeg_.Notional_ = Notional_;
            }
        }

        /// <summary>
        /// Copies the header fields and the fixed leg with its coupons; other instrument types are
        /// ignored.
        /// </summary>
        public override void Copy(Instrument inst)
        {
            FixedBond fb = inst as FixedBond;
            if (fb == null) { return; }
            this.Name_ = fb.Name_;
            this.Notional_ = fb.Notional_;
            this.Currency_ = fb.Currency_;
            this.EffectiveDate_ = fb.EffectiveDate_;
            this.MaturityDate_ = fb.MaturityDate_;
            this.FixedLeg_.Copy(fb.FixedLeg_);
        }

        public override InstrumentTemplateBulder get_template_builder()
        {
            return new FixedBondTemplateBuilder();
        }

        public class ThisTemplate : Instrument.Template
        {
            public string Maturity_
            {
                get; set;
            }

            public string CouponTenor_
            {
                get; set;
            }

            public string Calendar_
            {
                get; set;
            }

            public string Currency_
            {
                get; set;
            }

            public int PayoffDays_
            {
                get; set;
            }

            public BusinessDayConvention BusinessDayConvention_
            {
                get; set;
            }

            public BusinessDayConvention TerminationBusinessDayConvention_
            {
                get; set;
            }

            public DateGeneration.Rule GenerationRule_
            {
                get; set;
            }

            /// <summary>
            /// inst must be a FixedBond, or the as-cast yields null and the next line throws. With
            /// the KRW3Y template the name becomes "FixedBond_KRW3Y".
            /// </summary>
            public override void build_instrument(Instrument inst, DateTime referenceDate)
            {
                var _Instrument = inst as FixedBond;
                _Instrument.Name_ = _Instrument.InstType_.ToString() + @"_" + this.Name_;
                _Instrument.Notional_ = UserVariables.CurrencyUnit.Eok;
                _Instrument.Currency_ = CurrencyEnum.KRW;
                DaycounterEnum daycounter_ = DaycounterEnum.Act365F;

                // NullCalendar treats every day as a business day, so the day advances below move
                // by calendar days and the business-day conventions leave dates unchanged.
                Calendar calendar = new NullCalendar();
                var primary_tenor = new Period(1, TimeUnit.Days);
                var payoffdaysts = new Period(this.PayoffDays_, TimeUnit.Days);

                var maturity_period = new Period(Maturity_);
                var schedule_period = new Period(CouponTenor_);

                var effectiveDate = referenceDate;
                var terminationDate = (DateTime)calendar.advance((Date)referenceDate, maturity_period);
                _Instrument.EffectiveDate_ = effectiveDate;
                _Instrument.MaturityDate_ = terminationDate;

                // No end-of-month rule and no explicit first or next-to-last dates are used; a 3Y
                // term stepped by 3M gives 13 dates, the first equal to the reference date.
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
                FixedLeg l = _Instrument.FixedLeg_;
                l.CashFlowList_.Clear();
                l.Notional_ = _Instrument.Notional_;
                l.Currency_ = _Instrument.Currency_;
                // Every template-built bond gets a 3% rate, whatever the template holds.
                l.FixedRate_ = 0.03;
                l.Daycounter_ = daycounter_;
                foreach (var date in schedulelist)
                {
                    // Drops the date equal to the reference date, so the 13 dates above yield 12
                    // coupons.
                    if ((DateTime)date <= referenceDate) { continue; }
                    var fc = new FixedLeg.FixedCoupon();
                    fc.CalculationStartDate_ = last_date;
                    fc.CalculationEndDate_ = (DateTime)date;
                    // With PayoffDays_ of 0 the payment date equals the period end.
                    fc.CashFlowDate_ = (DateTime)calendar.advance(date, payoffdaysts);
                    l.CashFlowList_.Add(fc);
                    // Each later period starts the day after the previous end; only the first
                    // starts on the reference date itself.
                    last_date = (DateTime)(date + 1);
                }
            }

            /// <summary>
            /// Builds a fresh bond from the template; build_instrument overwrites the constructor's
            /// defaults.
            /// </summary>
            public override Instrument new_build_instrument(DateTime referenceDate)
            {
                FixedBond new_instrument = new FixedBond();
                this.build_instrument(new_instrument, referenceDate);
                return new_instrument;
            }
        }
    }
}
