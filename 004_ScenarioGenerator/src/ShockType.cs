namespace ScenarioGenerator
{
    /// <summary>
    /// Whether a shock hits the underlying, its volatility or a custom target.
    /// </summary>
    public enum ShockType
    {
        ProcessShockUnderlying,
        ProcessShockVolatility,
        ProcessShockCustom
    }
}
