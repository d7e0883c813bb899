/*
 * Models a listed equity index option with contract count, multiplier, strike, option type and its
 * dates, serialized under snake_case keys. Instances come either from the constructor defaults or
 * from a ThisTemplate, whose build_instrument overwrites the header and dates from a reference
 * date. The template builder supplies the preset list. Copy moves fields from another option of
 * the same type and ignores any other instrument.
 */
using QLNet;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace InstrumentMx
{
    public class VanillaEqIndexOption : Instrument
    {
        public enum OptionTypeEnum
        {
            Call, Put
        }

        [JsonProperty(PropertyName = "contract_num", Order = 2)]
        public double ContractNum_ { get; set; }
        [JsonProperty(PropertyName = "multiplier", Order = 2)]
        public double Multiplier_ { get; set; }
        [JsonProperty(PropertyName = "equity_fixingindex", Order = 2)]
        public EquityFixingIndex EquityFixingIndex_ { get; set; }
        [JsonProperty(PropertyName = "strike", Order = 2)]
        public double Strike_ { get; set; }
        [JsonProperty(PropertyName = "strike_ratio", Order = 2)]
        public double StrikeRatio_ { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "daycounter", Order = 2)]
        public DaycounterEnum Daycounter_ { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "option_type", Order = 2)]
        public OptionTypeEnum OptionType_ { get; set; }
        [JsonProperty(PropertyName = "effective_date", Order = 2)]
        public DateTime EffectiveDate_ { get; set; }
        [JsonProperty(PropertyName = "maturity_date", Order = 2)]
        public DateTime MaturityDate_ { get; set; }
        [JsonProperty(PropertyName = "payoff_date", Order = 2)]
        public DateTime PayoffDate_ { get; set; }

        
        /// <summary>
        /// Dates are relative to the moment of construction, so maturity and payoff default to
        /// three months after DateTime.Now; the commands are wired here for every instance.
        /// </summary>
        public VanillaEqIndexOption()
        {
            ContractNum_ = 1;
            Currency_ = CurrencyEnum.KRW;
            EffectiveDate_ = DateTime.Now;
            MaturityDate_ = DateTime.Now.AddMonths(3);
            PayoffDate_ = DateTime.Now.AddMonths(3);
            

            InstType_ = InstrumentTypeEum.VanillaEqIndexOption;
            NewInstCommand_ = new NewInstTCommand<VanillaEqIndexOption, VanillaEqIndexOptionTemplateBuilder>();
            LoadInstCommand_ = new LoadInstTCommand<VanillaEqIndexOption>(this);
        }

        /// <summary>
        /// EquityFixingIndex_ is assigned by reference, so both options then share one index
        /// object. The type and commands are not copied, as the constructor already sets them.
        /// </summary>
        public override void Copy(Instrument inst)
        {
            var src = inst as VanillaEqIndexOption;
            if (src == null) return;

            Name_ = src.Name_;
            Currency_ = src.Currency_;
            ContractNum_ = src.ContractNum_;
            Multiplier_ = src.Multiplier_;
            EquityFixingIndex_ = src.EquityFixingIndex_;
            Strike_ = src.Strike_;
            StrikeRatio_ = src.StrikeRatio_;
            Daycounter_ = src.Daycounter_;
            OptionType_ = src.OptionType_;
            EffectiveDate_ = src.EffectiveDate_;
            MaturityDate_ = src.MaturityDate_;
            PayoffDate_ = src.PayoffDate_;
            
        }
        public override InstrumentTemplateBulder get_template_builder() { return new VanillaEqIndexOptionTemplateBuilder(); }
        public class ThisTemplate : Instrument.Template
        {
            public string UnderlyingIndexName_ { get; set; }
            public double Multiplier_ { get; set; }
            public string Maturity_ { get; set; }
            public OptionTypeEnum CallPutType_ { get; set; }


            /// <summary>
            /// Strike_, StrikeRatio_ and Daycounter_ are not touched, so they keep whatever the
            /// target already held. For the KS200_Call3M template the name becomes
            /// VanillaEqIndexOption_KS200_Call3M.
            /// </summary>
            public override void build_instrument(Instrument inst, DateTime referenceDate)
            {
                var thisInst = inst as VanillaEqIndexOption;
                thisInst.Name_ = thisInst.InstType_.ToString() + "_" + Name_;

                // NullCalendar treats every day as a business day, so advance is plain date
                // arithmetic: a reference date plus the 3M tenor lands exactly three months later.
                var calendar = new NullCalendar();
                var maturity_tenor = new Period(Maturity_);


                thisInst.ContractNum_ = 1;
                thisInst.Currency_ = CurrencyEnum.KRW;
                thisInst.EffectiveDate_ = referenceDate;
                thisInst.MaturityDate_ = calendar.advance(referenceDate, maturity_tenor);
                // Paid at maturity.
                thisInst.PayoffDate_ = thisInst.MaturityDate_;
                thisInst.Multiplier_ = Multiplier_;
                thisInst.EquityFixingIndex_ = new EquityFixingIndex() { Name_ = UnderlyingIndexName_ };
                thisInst.OptionType_ = CallPutType_;
            }
            /// <summary>
            /// Builds on a fresh instance so the constructor's defaults cover the fields the
            /// template leaves unset.
            /// </summary>
            public override Instrument new_build_instrument(DateTime referenceDate)
            {
                Instrument instance = new VanillaEqIndexOption();
                build_instrument(instance, referenceDate);
                return instance;
            }
        }
    }
    /// <summary>
    /// load_type clears the list first, so calling it again replaces the presets rather than adding
    /// duplicates.
    /// </summary>
    public class VanillaEqIndexOptionTemplateBuilder : InstrumentTemplateBulder
    {

        public override void load_type()
        {
            InstTemplateList_.Clear();

            // The only preset: a three-month KOSPI200 call with multiplier 500000.
            var template_110 = new VanillaEqIndexOption.ThisTemplate();
            template_110.Name_ = "KS200_Call3M";
            template_110.CallPutType_ = VanillaEqIndexOption.OptionTypeEnum.Call;
            template_110.Maturity_ = "3M";
            template_110.Multiplier_ = 500000;
            template_110.UnderlyingIndexName_ = "KOSPI200";
            InstTemplateList_.Add(template_110);
        }

    }

}
