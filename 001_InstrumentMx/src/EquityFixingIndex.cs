using Newtonsoft.Json;

namespace InstrumentMx
{
    /// <summary>
    /// Equity index with only the base name.
    /// </summary>
    public class EquityFixingIndex : FixingIndex
    {
        public override void Copy(FixingIndex source)
        {
            var src = source as EquityFixingIndex;
            if (src == null) return;

            Name_ = src.Name_;
        }
    }
}
