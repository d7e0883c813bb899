/*
 * An internal class with no state and only an empty constructor.
 */
namespace InstrumentMx
{
    class MongoInstrumentLoader
    {
        public MongoInstrumentLoader()
        {
        }
    }
}
