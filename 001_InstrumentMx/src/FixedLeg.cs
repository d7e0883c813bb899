/*
 * Describes the fixed side of a swap: notional, currency, fixed rate, day counter, frequency and
 * business-day convention, plus the coupon list kept by the Leg base. The constructor sets the leg
 * type and the conventions and starts an empty observable coupon list. Copy pulls every setting
 * and the coupons from another fixed leg.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QLNet;
using System.Collections.ObjectModel;

namespace InstrumentMx
{
    public class FixedLeg : Leg
    {
        /// <summary>
        /// FixedLeg definition inside
        /// </summary>
        public class FixedCoupon : CashFlow
        {
            // just for fixed leg
        }

        private double notional_;
        [JsonProperty(PropertyName = "notional")]
        public double Notional_ 
        {
            get { return notional_; }
            set
            {
                // Raises the change notice only on a real change, so a swap that pushes the same
                // notional to its legs triggers no extra notices.
                if (notional_ != value)
                {
                    notional_ = value;
                    RaisePropertyChanged("Notional_");
                }
            }
        }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "currency")]
        public CurrencyEnum Currency_ { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("leg_type")]
        public LegTypeEnum LegType_ { get; set; }
        [JsonProperty("fixed_rate")]
        public double FixedRate_ { get; set; }
        [JsonProperty("daycounter")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DaycounterEnum Daycounter_ { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public FrequencyEnum Frequency_ { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public BusinessDayConvention BusinessDayConvention_ { get; set; }

        public FixedLeg()
        {
            LegType_ = LegTypeEnum.Fixed;
            Daycounter_ = DaycounterEnum.Act365F;
            Frequency_ = FrequencyEnum.Quarterly;
            BusinessDayConvention_ = BusinessDayConvention.ModifiedFollowing;
            CashFlowList_ = new ObservableCollection<CashFlow>();
        }

        /// <summary>
        /// Leaves LegType_ alone, since every FixedLeg gets Fixed in its constructor; the notional
        /// goes through the notifying setter.
        /// </summary>
        public void Copy(FixedLeg source)
        {
            Notional_ = source.Notional_;
            Currency_ = source.Currency_;
            FixedRate_ = source.FixedRate_;
            Daycounter_ = source.Daycounter_;
            Frequency_ = source.Frequency_;
            BusinessDayConvention_ = source.BusinessDayConvention_;
            copy_cashflows(source);
        }
    }
}
