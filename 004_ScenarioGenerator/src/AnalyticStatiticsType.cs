namespace ScenarioGenerator
{
    /// <summary>
    /// Selects which analytic statistic is shown: mean or variance.
    /// </summary>
    public enum AnalyticStatiticsType
    {
        Expectation,
        Variance
    }
}
