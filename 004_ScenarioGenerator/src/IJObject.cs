using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Serialises the implementer to a Newtonsoft JObject.
    /// </summary>
    public interface IJObject
    {
        JObject ToJObject();
    }
}
