/*
 * Process-wide statics: the instrument loader, the main window and serializer settings that write
 * dates as year-month-day without time.
 */
using Newtonsoft.Json;
using System.Windows;

namespace InstrumentMx
{
    public class SystemSettings
    {
        public static InstrumentLoader Loader_ = new FileInstrumentLoader();
        public static Window MainWindow_;
        public static JsonSerializerSettings JsonSerializerSettings_ = new JsonSerializerSettings() { DateFormatString = "yyyy-MM-dd" };
    }
}
