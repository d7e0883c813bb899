using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace InstrumentMx
{
    public abstract class FixingIndex
    {
        [JsonProperty("name")]
        public string Name_ { get; set; }

        public static FixingIndex GetFromFile<T>(string name) where T : FixingIndex
        {
            // The whole file is read and parsed on every call, so edits to it are seen by the next
            // lookup without a restart.
            JObject o = JObject.Parse(File.ReadAllText(SystemVariables.FixingIndexJsonFilePath()));
            JObject f = (JObject)o[name];
            if (f == null)
            {
                // A missing key throws instead of returning null, so callers never have to
                // null-check the result.
                throw new JsonElementNoExistException(name);
            }
            T instance = f.ToObject<T>();
            return instance;
        }
        public static FixingIndex GetFromJObject(JObject json)
        {
            FixingIndex instance = json.ToObject<FixingIndex>();
            return instance;
        }
        public abstract void Copy(FixingIndex source);
    }
}
