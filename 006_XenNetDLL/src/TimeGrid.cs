/*
 * Serializes a time-grid request, passes it to the native `_timegrid_build` export and parses the
 * JSON reply. Its reply buffer holds 10,000,000 characters, a hundred times the buffer in the
 * other wrappers.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace XenNetDLL
{
    public class TimeGrid
    {
        [DllImport("XenDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int _timegrid_build(string json, StringBuilder sb);

        static public JObject timegrid_build(JObject json)
        {
            string s = json.ToString();
            StringBuilder sb = new StringBuilder(10000000);
            int ret = _timegrid_build(s, sb);
            JObject output = JObject.Parse(sb.ToString());
            return output;
        }

        /// <summary>
        /// Requests a grid with a fixed reference date, `maxYear` 30, `nPerYear` 12 and `CUSTOM`
        /// frequency, and returns the reply unparsed.
        /// </summary>
        public static string timegrid_build_test()
        {
            JObject json = new JObject();
            JObject input_parameter = new JObject();
            JObject result = new JObject();

            input_parameter["referenceDate"] = "2017-07-06";
            input_parameter["maxYear"] = 30;
            input_parameter["nPerYear"] = 12;            
            input_parameter["frequency"] = "CUSTOM";

            // The parameters sit under `input_parameter`, unlike the License requests, whose
            // fields are at the top level.
            json["input_parameter"] = input_parameter;
            json["result"] = result;

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(10000000);
            _timegrid_build(s, sb);

            return sb.ToString();
        }
    }
}
