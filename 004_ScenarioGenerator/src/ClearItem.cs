namespace ScenarioGenerator
{
    /// <summary>
    /// Implemented by holders that can reset an untyped item.
    /// </summary>
    public interface ClearItem
    {
        void clearItem(object item);
    }
}
