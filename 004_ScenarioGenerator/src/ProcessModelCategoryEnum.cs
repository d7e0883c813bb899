namespace ScenarioGenerator
{
    /// <summary>
    /// Process kind per factor. Variance stands for the volatility process.
    /// </summary>
    public enum ProcessModelCategoryEnum
    {
        IR,
        Equity,
        Variance,
        Fx
    }
}
