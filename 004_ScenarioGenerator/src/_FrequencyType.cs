namespace ScenarioGenerator
{
    /// <summary>
    /// Schedule step. The First and End variants anchor dates to period boundaries, and Custom is
    /// the last member.
    /// </summary>
    public enum _FrequencyType
    {
        Day,
        Week,
        Month,
        Quarter,
        SemiAnnual,
        Annual,
        FirstOfMonth,
        FirstOfQuarter,
        FirstOfSemiAnnual,
        FirstOfAnnual,
        EndOfMonth,
        EndOfQuarter,
        EndOfSemiAnnual,
        EndOfAnnual,
        Custom
    }
}
