namespace System.Windows.Controls
{
    /// <summary>
    /// Local copy of a property-grid sort mode. Members are ordered and start at 0.
    /// </summary>
    public enum PropertySort
    {
        NoSort,
        Alphabetical,
        Categorized,
        CategorizedAlphabetical
    }
}
