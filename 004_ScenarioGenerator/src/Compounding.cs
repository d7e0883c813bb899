namespace ScenarioGenerator
{
    /// <summary>
    /// Rate compounding choice. The stored value is the member position.
    /// </summary>
    public enum Compounding
    {
        Simple,
        Compounded,
        Continuous,
        SimpleThenCompounded
    }

}
