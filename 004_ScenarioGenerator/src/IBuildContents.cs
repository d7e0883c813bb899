namespace ScenarioGenerator
{
    /// <summary>
    /// Builds a content string, with problems recorded into the given BuildError.
    /// </summary>
    internal interface IBuildContents
    {
        string build_contents(BuildError buildError);
    }
}
