using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Swaption volatility cube of one date: one surface (tenor by strike) per expiry. The JSON
    /// form is {"expiries":["1Y",...],"surfaces":[surface,...]}, each surface in VolTsSurface's
    /// JSON form.
    /// </summary>
    public class VolTsCube
    {
        public VolTsCube()
        {
            Expiries_ = new List<string>();
            Surfaces_ = new List<VolTsSurface>();
        }

        public string Name_ { get; set; }

        public List<string> Expiries_ { get; set; }

        public List<VolTsSurface> Surfaces_ { get; set; }

        public void load_from_json(JObject json)
        {
            Expiries_.Clear();
            Surfaces_.Clear();
            foreach (JToken expiry in (JArray)json["expiries"])
                Expiries_.Add((string)expiry);
            foreach (JToken surface in (JArray)json["surfaces"])
            {
                VolTsSurface s = new VolTsSurface() { Name_ = Name_ };
                s.load_from_json((JObject)surface);
                Surfaces_.Add(s);
            }
        }
    }
}
