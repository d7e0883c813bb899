/*
 * A viewable component that loads instruments by type, exposes the selected one, saves
 * instruments, and fetches a stored instrument by type and name as a JObject or a string.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace InstrumentMx
{
    public interface InstrumentLoader : IView
    {
        void load_type(IList<Instrument> list, InstrumentTypeEum type);

        void load_type(InstrumentTypeEum type);

        Instrument selected_instrument();

        void InstrumentSave(Instrument instrument);

        JObject InstrumentLoadJObject(InstrumentTypeEum instType, string inst_name);

        string InstrumentLoadStr(InstrumentTypeEum instType, string inst_name);
    }
}
