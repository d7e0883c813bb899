/*
 * An interest rate fixing index that holds family, tenor, settlement days, currency, convention
 * and day counter as plain strings and numbers. Its family_name key is what makes
 * FixingIndex.GetFromJObject pick this type over the equity index.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InstrumentMx
{

    public class IrFixingIndex : FixingIndex
    {
        [JsonProperty("family_name")]
        public string FamilyName_ { get; set; } //cd, libor
        [JsonProperty("tenor")]
        public string Tenor_ { get; set; }
        /// <summary>
        /// This key is camel case and the convention key below is spelled convension; stored JSON
        /// has to match both exactly.
        /// </summary>
        [JsonProperty("settlementDays")]
        public int SettlementDays_ { get; set; }
        [JsonProperty("currency")]
        public string Currency_ { get; set; } //krw,usd,
        [JsonProperty("convension")]
        public string Convension_ { get; set; }
        [JsonProperty("daycounter")]
        public string Daycounter_ { get; set; }

        /// <summary>
        /// Copies every field of a rate index source; any other source is ignored.
        /// </summary>
        public override void Copy(FixingIndex source)
        {
            var src = source as IrFixingIndex;
            if (src == null) return;

            Name_ = src.Name_;
            FamilyName_ = src.FamilyName_;
            Tenor_ = src.Tenor_;
            SettlementDays_ = src.SettlementDays_;
            Currency_ = src.Currency_;
            Convension_ = src.Convension_;
            Daycounter_ = src.Daycounter_;
        }
    }

}
