namespace ScenarioGenerator
{
    /// <summary>
    /// Pushes untyped market data into the implementer.
    /// </summary>
    public interface ISetMarketData
    {
        void setMarketData(object data);
    }
}
