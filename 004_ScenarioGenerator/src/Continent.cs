namespace ScenarioGenerator
{
    /// <summary>
    /// Starts at 1, so default(Continent) is not a named member.
    /// </summary>
    public enum Continent
    {
        Africa = 1,
        America,
        Asia,
        Europe,
        Oceania
    }

}
