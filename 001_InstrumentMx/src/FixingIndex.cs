/*
 * Base type for market fixing indices. They are read from JSON either by key from the shared index
 * file or from an already parsed object, and each subclass copies them field by field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace InstrumentMx
{
    public abstract class FixingIndex
    {
        [JsonProperty("name")]
        public string Name_ { get; set; }

        /// <summary>
        /// Rereads and parses the whole file on each call. A missing key throws
        /// JsonElementNoExistException, and a key whose value is not an object fails at the cast.
        /// </summary>
        public static FixingIndex GetFromFile<T>(string name) where T : FixingIndex
        {
            JObject o = JObject.Parse(File.ReadAllText(SystemVariables.FixingIndexJsonFilePath()));
            JObject f = (JObject)o[name];
            if (f == null)
            {
                throw new JsonElementNoExistException(name);
            }
            T instance = f.ToObject<T>();
            return instance;
        }
        /// <summary>
        /// An entry with a family name is an interest rate index; any other is an equity index.
        /// </summary>
        public static FixingIndex GetFromJObject(JObject json)
        {
            FixingIndex instance;
            if (json["family_name"] != null)
            { instance = json.ToObject<IrFixingIndex>(); }
            else
            { instance = json.ToObject<EquityFixingIndex>(); }
            return instance;
        }
        public abstract void Copy(FixingIndex source);
    }
}
