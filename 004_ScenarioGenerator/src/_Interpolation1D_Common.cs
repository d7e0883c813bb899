namespace ScenarioGenerator
{
    /// <summary>
    /// Interpolation subset without the Log variants, so it also accepts non-positive values.
    /// </summary>
    public enum _Interpolation1D_Common
    {
        Linear,
        BackwardFlat,
        ForwardFlat,
        CubicNaturalSpline,
        MonotonicCubicNaturalSpline,
        KrugerCubic,
        FritschButlandCubic,
        Parabolic,
        MonotonicParabolic
    }
}
