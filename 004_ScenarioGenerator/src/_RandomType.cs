namespace ScenarioGenerator
{
    /// <summary>
    /// Crude uses pseudo-random generators, Sobol a low-discrepancy sequence.
    /// </summary>
    public enum _RandomType
    {
        Crude,
        Sobol
    }
}
