/*
 * Serializes a JObject to JSON text, hands it to the native `_model_analytic` export with a reply
 * buffer, and parses the text the library writes back. Both methods make the same call;
 * `test_model_analytic` starts from raw text.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace XenNetDLL
{
    public class Analytic
    {
        [DllImport("XenDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int _model_analytic(string json, StringBuilder sb);

        static public JObject model_analytic(JObject json)
        {
            string s = json.ToString();
            // The native side writes its reply into this buffer, which has a capacity of 100,000
            // characters.
            StringBuilder sb = new StringBuilder(100000);

            int ret = _model_analytic(s, sb);
            JObject output = JObject.Parse(sb.ToString());

            return output;
        }
        public static JObject test_model_analytic(string input_str)
        {
            StringBuilder sb = new StringBuilder(100000);
            int ret = _model_analytic(input_str, sb);

            JObject output = JObject.Parse(sb.ToString());

            return output;
        }
    }
}
