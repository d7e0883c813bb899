using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace XenNetDLL
{
    public class TsCurve
    {
        /// <summary>
        /// Like the other wrappers, this one loads the library through the normal search order.
        /// </summary>
        [DllImport("XenDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int _curve_interpolation(string json, StringBuilder sb);

        static public JObject curve_interpolation(JObject json)
        {
            string s = json.ToString();
            // The reply must fit in this buffer's capacity.
            StringBuilder sb = new StringBuilder(100000);

            int ret = _curve_interpolation(s, sb);
            // Parsing fails if the native call leaves the buffer empty or partly filled.
            JObject output = JObject.Parse(sb.ToString());
            return output;
        }
    }
}
