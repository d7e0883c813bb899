namespace ScenarioGenerator
{
    /// <summary>
    /// Full interpolation list. Each Log variant interpolates logarithms of the values, so it
    /// requires positive values.
    /// </summary>
    public enum _Interpolation1D
    {
        Linear,
        BackwardFlat,
        ForwardFlat,
        LogLinear,
        CubicNaturalSpline,
        LogCubicNaturalSpline,
        MonotonicCubicNaturalSpline,
        MonotonicLogCubicNaturalSpline,
        KrugerCubic,
        KrugerLogCubic,
        FritschButlandCubic,
        FritschButlandLogCubic,
        Parabolic,
        LogParabolic,
        MonotonicParabolic,
        MonotonicLogParabolic
    }
}
