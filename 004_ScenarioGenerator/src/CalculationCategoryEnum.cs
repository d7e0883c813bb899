namespace ScenarioGenerator
{
    /// <summary>
    /// Category used when selecting a calculation: rates, equity or volatility.
    /// </summary>
    public enum CalculationCategoryEnum
    {
        IR,
        Equity,
        Vol
    }

}
