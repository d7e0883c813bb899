namespace ScenarioGenerator
{
    /// <summary>
    /// Sign of a shock applied to a process.
    /// </summary>
    public enum ShockDirection
    {
        Up,
        Down
    }
}
