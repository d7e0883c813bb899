/*
 * A class holding no state, with only an empty parameterless constructor.
 */
namespace InstrumentMx
{
    public class FixingIndexLoader
    {
        public FixingIndexLoader()
        {
        }
    }
}
