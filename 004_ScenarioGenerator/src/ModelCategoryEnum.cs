namespace ScenarioGenerator
{
    /// <summary>
    /// Model family. Debug is a separate member next to the real asset classes.
    /// </summary>
    public enum ModelCategoryEnum
    {
        InterestRate,
        Equity,
        Fx,
        Vol,
        Debug
    }
}
