/*
 * Holds the JSON-mapped dates of one coupon: accrual start, accrual end and payment date. The swap
 * template fills these in, and the floating coupon subclass adds nothing of its own.
 */
using Newtonsoft.Json;
using System;

namespace InstrumentMx
{
    public class CashFlow
    {
        /// <summary>
        /// stuff with qlnet calculation
        /// </summary>
        [JsonProperty(PropertyName = "start_date")]
        public DateTime CalculationStartDate_ { get; set; }
        [JsonProperty(PropertyName = "end_date")]
        public DateTime CalculationEndDate_ { get; set; }
        [JsonProperty(PropertyName = "payoff_date")]
        public DateTime CashFlowDate_ { get; set; }
    }

    public class VanillaFloatingCoupon : CashFlow
    {
        // just for vanillafloating leg
    }

}
