namespace ScenarioGenerator
{
    /// <summary>
    /// Supplies a scenario id and display name for classification.
    /// </summary>
    internal interface IClassify
    {
        string ScenID();
        string ScenName();
    }
}
