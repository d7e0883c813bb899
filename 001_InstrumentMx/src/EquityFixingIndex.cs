using Newtonsoft.Json;

namespace InstrumentMx
{
    /// <summary>
    /// Equity index with only the base name; Copy copies nothing.
    /// </summary>
    public class EquityFixingIndex : FixingIndex
    {
        public override void Copy(FixingIndex source)
        {
        }
    }
}
