namespace ScenarioGenerator
{
    /// <summary>
    /// Generator choice when the random type is Crude.
    /// </summary>
    public enum _CrudeRandomSubType
    {
        MersenneTwister,
        Knuth,
        Ranlux3,
        Ranlux4,
        Lecuyer
    }
}
