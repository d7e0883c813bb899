using QLNet;

namespace ScenarioGenerator
{
    /// <summary>
    /// Extrapolation choice used for parameter curves, kept apart from curve options.
    /// </summary>
    public enum _Extrapolation1D_Parameter
    {
        Flat,
        Extend
    }
}
