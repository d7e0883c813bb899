using QLNet;

namespace ScenarioGenerator
{
    /// <summary>
    /// Only linear and flat modes are allowed for parameter curves.
    /// </summary>
    public enum _Interpolation1D_Parameter
    {
        Linear,
        BackwardFlat,
        ForwardFlat
    }
}
