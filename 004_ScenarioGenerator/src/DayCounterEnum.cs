namespace ScenarioGenerator
{
    /// <summary>
    /// Day-count convention choice. Persisted values depend on member order.
    /// </summary>
    public enum DayCounterEnum
    {
        Act365Fix,
        ActAct,
        Act360,
        Act365
    }
}
