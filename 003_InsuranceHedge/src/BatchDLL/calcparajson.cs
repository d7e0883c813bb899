/*
 * Passes a JSON string to a native cdecl function and returns the text that function writes into a
 * StringBuilder of 200,000-character capacity. Default marshalling passes that builder as a
 * writable ANSI buffer.
 */
using System.Text;
using System.Data.Common;
using Newtonsoft.Json;

namespace BatchDLL
{
    public class calcparajson
    {
        [System.Runtime.InteropServices.DllImport(@"F:\directory\InstrumentCashFlowDll.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void _calcparajson(string json, System.Text.StringBuilder sb);

        public static string execute(string json)
        {
            System.Text.StringBuilder argOut = new System.Text.StringBuilder(200000);
            _calcparajson(json, argOut);

            return argOut.ToString();
        }
    }
}
