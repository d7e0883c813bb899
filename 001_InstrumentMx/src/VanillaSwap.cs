/*
 * Models a plain interest rate swap: a header with notional, currency, dates and tenors, a pay or
 * receive side, and one fixed and one floating leg. A PropertyChanged handler copies the swap
 * notional onto both legs whenever it changes. ThisTemplate turns a maturity and coupon tenor into
 * a schedule and fills both legs with matching coupons on the same dates. The template builder
 * supplies the preset KRW swaps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QLNet;
using System;
using static InstrumentMx.UserVariables;

namespace InstrumentMx
{
    /// <summary>
    /// fixedleg(float) + VanillaFloatingLeg(float) + other stuff
    /// </summary>
    public class VanillaSwap : InstrumentBaseType1
    {
        private string maturityTenor_;
        private string couponTenor_;
        [JsonProperty(PropertyName = "maturity_tenor")]
        public string MaturityTenor_
        {
            get { return maturityTenor_; }
            set
            {
                // Tenor strings such as 2Y or 3M notify only when they change.
                if (maturityTenor_ != value)
                {
                    maturityTenor_ = value;
                    RaisePropertyChanged("MaturityTenor_");
                }
            }
        }

        [JsonProperty(PropertyName = "coupon_tenor")]
        public string CouponTenor_
        {
            get { return couponTenor_; }
            set
            {
                if (couponTenor_ != value)
                {
                    couponTenor_ = value;
                    RaisePropertyChanged("CouponTenor_");
                }
            }
        }          
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "side")]
        public SwapSideEnum Side_ { get; set; }

        /// <summary>
        /// floating leg
        /// </summary>
        [JsonProperty(PropertyName = "floating_leg")]
        public VanillaFloatingLeg VanillaFloatingLeg_ { get; set; }

        /// <summary>
        /// fixed leg
        /// </summary>
        [JsonProperty(PropertyName = "fixed_leg")]
        public FixedLeg FixedLeg_ { get; set; }


        /// <summary>
        /// Notional_ is set before the handler is attached and before the legs exist. The handler
        /// dereferences both legs, so a notional change raised between the subscription and the leg
        /// creation would fail.
        /// </summary>
        public VanillaSwap()
        {
            Notional_ = CurrencyUnit.Eok;
            Currency_ = CurrencyEnum.KRW;
            EffectiveDate_ = DateTime.Now;
            MaturityDate_ = DateTime.Now.AddYears(3);
            InstType_ = InstrumentTypeEum.VanillaSwap;

            Side_ = SwapSideEnum.Pay;

            PropertyChanged += 
                VanillaSwap_PropertyChanged;

            VanillaFloatingLeg_ = new VanillaFloatingLeg();
            FixedLeg_ = new FixedLeg();
        }

        /// <summary>
        /// Only Notional_ is forwarded; other header changes such as currency stay on the swap
        /// alone.
        /// </summary>
        private void VanillaSwap_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Notional_":
                    VanillaFloatingLeg_.Notional_ = Notional_;
                    FixedLeg_.Notional_ = Notional_;
                    break;
            }
        }

        public void Copy()
        {
        }
        /// <summary>
        /// Copies the header fields, side, tenors and both legs with their coupons.
        /// </summary>
        public override void Copy(Instrument inst)
        {
            var src = inst as VanillaSwap;
            if (src == null) return;

            Name_ = src.Name_;
            Notional_ = src.Notional_;
            Currency_ = src.Currency_;
            EffectiveDate_ = src.EffectiveDate_;
            MaturityDate_ = src.MaturityDate_;
            MaturityTenor_ = src.MaturityTenor_;
            CouponTenor_ = src.CouponTenor_;
            Side_ = src.Side_;
            // The legs copy their own source notionals after the header one, so each leg ends with
            // its source leg's notional even if that differs from the source swap's.
            FixedLeg_.Copy(src.FixedLeg_);
            VanillaFloatingLeg_.Copy(src.VanillaFloatingLeg_);
        }

        public override InstrumentTemplateBulder get_template_builder() { return new VanillaSwapTemplateBulder(); }

        public class ThisTemplate : Instrument.Template
        {
            public string Maturity_ { get; set; }
            public string FixingIndex_ { get; set; }
            public string CouponTenor_ { get; set; }
            public string Calendar_ { get; set; }
            public int PayoffDays_ { get; set; }
            public BusinessDayConvention BusinessDayConvention_ { get; set; }
            public BusinessDayConvention TerminationBusinessDayConvention_ { get; set; }
            public DateGeneration.Rule GenerationRule_ { get; set; }
            /// <summary>
            /// Rebuilds the target in place from the template and a reference date.
            /// BusinessDayConvention_, TerminationBusinessDayConvention_, GenerationRule_ and
            /// PayoffDays_ are not set by the preset templates, so those use their default values.
            /// </summary>
            public override void build_instrument(Instrument inst, DateTime referenceDate)
            {
                var thisInst = inst as VanillaSwap;
                thisInst.Name_ = thisInst.InstType_.ToString() + "_" + Name_;

                // The notional always becomes CurrencyUnit.Eok. The legs' notionals are set again
                // explicitly below, so they match even without the change handler.
                thisInst.Notional_ = CurrencyUnit.Eok;
                thisInst.Currency_ = CurrencyEnum.KRW;
                thisInst.Side_ = SwapSideEnum.Pay;
                var Daycounter_ = DaycounterEnum.Act365F;

                // Clearing first makes a rebuild of an existing swap replace its coupons instead
                // of appending a second set.
                thisInst.FixedLeg_.CashFlowList_.Clear();
                thisInst.VanillaFloatingLeg_.CashFlowList_.Clear();

                Calendar calendar_ = new QLNet.NullCalendar();
                Period settlementDay_ = new QLNet.Period(1, TimeUnit.Days);
                // PayoffDays_ is zero for the preset templates, so each payment date equals its
                // period end.
                Period payoffMonth_ = new QLNet.Period(PayoffDays_, TimeUnit.Days);
                Period maturity_tenor_ = new Period(Maturity_);
                Period couponTenor_ = new Period(CouponTenor_);
                DateTime start_date_ = referenceDate;
                // On the NullCalendar every day is a business day, so the end date is the
                // reference date plus the maturity tenor exactly, e.g. two years for 2Y.
                DateTime end_date_ = calendar_.advance(referenceDate, maturity_tenor_);
                thisInst.EffectiveDate_ = start_date_;
                thisInst.MaturityDate_ = end_date_;
                thisInst.MaturityTenor_ = Maturity_;
                thisInst.CouponTenor_ = CouponTenor_;

                // One schedule drives both legs, so fixed and floating coupons always share the
                // same periods; the final false is the end-of-month flag.
                var fixedSchedule = new Schedule(start_date_,end_date_, couponTenor_, calendar_,BusinessDayConvention_, 
                                                    TerminationBusinessDayConvention_,GenerationRule_, false);

                var dateList = fixedSchedule.dates();
                var prevPayOffDate = start_date_;

                var fixedLeg = thisInst.FixedLeg_;
                fixedLeg.Notional_ = thisInst.Notional_;
                fixedLeg.Currency_ = thisInst.Currency_;
                // Every template gets a 0.03 fixed rate here, and the floating leg below gets
                // gearing 1 and spread 0.
                fixedLeg.FixedRate_ = 0.03;
                fixedLeg.Daycounter_ = Daycounter_;

                var vanillaFloatingLeg = thisInst.VanillaFloatingLeg_;
                vanillaFloatingLeg.Notional_ = thisInst.Notional_;
                vanillaFloatingLeg.Currency_ = thisInst.Currency_;
                // A new index object replaces the leg's one and carries only the name, e.g. CD91;
                // its other fields stay empty.
                vanillaFloatingLeg.IrFixingIndex_ = new IrFixingIndex() { Name_ = FixingIndex_ };
                vanillaFloatingLeg.Gearing_ = 1;
                vanillaFloatingLeg.Spread_ = 0;
                vanillaFloatingLeg.Daycounter_ = Daycounter_;

                // Worked case: a schedule of nine dates, the start plus eight quarter ends, yields
                // eight coupons on each leg.
                foreach (var payOffDate in dateList)
                {
                    // The schedule's first date is the start date itself and opens no period, so
                    // it is skipped.
                    if ((DateTime)payOffDate <= start_date_) { continue; }
                    var fixedCoupon = new FixedLeg.FixedCoupon();
                    fixedCoupon.CalculationStartDate_ = prevPayOffDate;
                    fixedCoupon.CalculationEndDate_ = payOffDate;
                    fixedCoupon.CashFlowDate_ = calendar_.advance(payOffDate, payoffMonth_);
                    fixedLeg.CashFlowList_.Add(fixedCoupon);

                    var floatCoupon = new VanillaFloatingCoupon();
                    floatCoupon.CalculationStartDate_ = prevPayOffDate;
                    floatCoupon.CalculationEndDate_ = payOffDate;
                    floatCoupon.CashFlowDate_ = calendar_.advance(payOffDate, payoffMonth_);
                    vanillaFloatingLeg.CashFlowList_.Add(floatCoupon);

                    // The next period starts the day after this one ends, so only the first coupon
                    // starts on the effective date itself.
                    prevPayOffDate = payOffDate + 1;
                }
            }
            /// <summary>
            /// Builds on a fresh swap so the constructor has already created both legs that
            /// build_instrument writes into.
            /// </summary>
            public override Instrument new_build_instrument(DateTime referenceDate)
            {
                Instrument instance = new VanillaSwap();
                build_instrument(instance, referenceDate);
                return instance;
            }
        }
    }
    public class VanillaSwapTemplateBulder : InstrumentTemplateBulder
    {

        /// <summary>
        /// Clears first so repeated loads replace the three presets. All of them use CD91 with
        /// quarterly coupons and differ only in name and maturity.
        /// </summary>
        public override void load_type()
        {
            InstTemplateList_.Clear();

            InstTemplateList_.Add(
                    new VanillaSwap.ThisTemplate()
                    {
                        Name_ = "KRWIRS2Y",
                        FixingIndex_ = "CD91",
                        Maturity_ = "2Y",
                        CouponTenor_ = "3M"
                    }
                );

            InstTemplateList_.Add(
                    new VanillaSwap.ThisTemplate()
                    {
                        Name_ = "KRWIRS5Y",
                        FixingIndex_ = "CD91",
                        Maturity_ = "5Y",
                        CouponTenor_ = "3M"
                    }
                );

            InstTemplateList_.Add(
                    new VanillaSwap.ThisTemplate()
                    {
                        Name_ = "KRWIRS10Y",
                        FixingIndex_ = "CD91",
                        Maturity_ = "10Y",
                        CouponTenor_ = "3M"
                    }
                );

        }

    }
}
