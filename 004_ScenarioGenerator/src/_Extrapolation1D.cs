namespace ScenarioGenerator
{
    /// <summary>
    /// How a curve is continued beyond its last point.
    /// </summary>
    public enum _Extrapolation1D
    {
        Flat,
        Extend
    }
}
