/*
 * Adds notional, effective date and maturity date to Instrument for bond-like types, with the JSON
 * names used when serialising them.
 */
using Newtonsoft.Json;
using System;

namespace InstrumentMx
{
    public abstract class InstrumentBaseType1 : Instrument
    {
        double notional_;
        [JsonProperty(PropertyName = "notional", Order = 1)]
        public double Notional_ {
            get {
                return notional_;
            }
            set {
                // Notifies only on a real change, so assigning the same value does not trigger
                // listeners such as a bond's leg sync.
                if (notional_ != value)
                {
                    notional_ = value;
                    RaisePropertyChanged("Notional_");
                }
            }
        }

        [JsonProperty(PropertyName = "effective_date", Order = 1)]
        public DateTime EffectiveDate_ { get; set; }
        [JsonProperty(PropertyName = "maturity_date", Order = 1)]
        public DateTime MaturityDate_ { get; set; }
    }
}
