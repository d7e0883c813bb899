/*
 * Lets an object load itself from a JSON string and rebuild a JObject.
 */
using Newtonsoft.Json.Linq;

namespace InstrumentMx
{
    public interface IJsonData
    {
        void load_jsonStr(string jsonStr);

        JObject build_json();

    }
}
