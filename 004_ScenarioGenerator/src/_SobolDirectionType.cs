namespace ScenarioGenerator
{
    /// <summary>
    /// Direction-number set chosen when the random type is Sobol.
    /// </summary>
    public enum _SobolDirectionType
    {
        Jaeckel,
        SobolLevitan,
        SobolLevitanLemieux,
        JoeKuoD5,
        JoeKuoD6,
        JoeKuoD7,
        Kuo,
        Kuo2,
        Kuo3,
        Unit
    }
}
