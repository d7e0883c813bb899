using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;

namespace InstrumentMx
{
    /// <summary>
    /// Base of every instrument: name, type and currency, the new/load commands of its editor, and
    /// saving and loading through SystemSettings.Loader_.
    /// </summary>
    public abstract class Instrument : INotifyPropertyChanged, IJsonData
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (null != this.PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [JsonProperty(PropertyName = "name", Order = 0)]
        public string Name_ { get; set; }

        /// <summary>
        /// Written by name; GetFromJson picks the concrete class from it.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "inst_type", Order = 0)]
        public InstrumentTypeEum InstType_ { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "currency", Order = 0)]
        public CurrencyEnum Currency_ { get; set; }

        [JsonIgnore]
        public NewInstCommand NewInstCommand_ { get; set; }
        [JsonIgnore]
        public LoadInstCommand LoadInstCommand_ { get; set; }

        /// <summary>
        /// Replaces what this instrument holds with the content of inst (same type only).
        /// </summary>
        public abstract void Copy(Instrument inst);

        public abstract InstrumentTemplateBulder get_template_builder();

        public static Instrument GetFromJson(JObject json)
        {
            var serializer = JsonSerializer.Create(SystemSettings.JsonSerializerSettings_);
            var type = (InstrumentTypeEum)Enum.Parse(typeof(InstrumentTypeEum), (string)json["inst_type"]);
            switch (type)
            {
                case InstrumentTypeEum.FixedBond:
                    return json.ToObject<FixedBond>(serializer);
                case InstrumentTypeEum.VanillaFloatingBond:
                    return json.ToObject<VanillaFloatingBond>(serializer);
                case InstrumentTypeEum.VanillaSwap:
                    return json.ToObject<VanillaSwap>(serializer);
                default:
                    return json.ToObject<VanillaEqIndexOption>(serializer);
            }
        }

        public JObject build_json()
        {
            return JObject.FromObject(this, JsonSerializer.Create(SystemSettings.JsonSerializerSettings_));
        }

        /// <summary>
        /// Read into a fresh instrument first, then copied, so the lists are replaced, not appended.
        /// </summary>
        public void load_jsonStr(string jsonStr)
        {
            Copy(GetFromJson(JObject.Parse(jsonStr)));
        }

        public void save()
        {
            SystemSettings.Loader_.InstrumentSave(this);
        }

        public void load(string name)
        {
            load_jsonStr(SystemSettings.Loader_.InstrumentLoadStr(InstType_, name));
        }

        public override string ToString()
        {
            return Name_;
        }

        /// <summary>
        /// A named recipe that fills an instrument of one type for a reference date.
        /// </summary>
        public abstract class Template
        {
            public string Name_ { get; set; }

            public abstract void build_instrument(Instrument inst, DateTime referenceDate);

            public abstract Instrument new_build_instrument(DateTime referenceDate);

            public override string ToString()
            {
                return Name_;
            }
        }
    }
}
