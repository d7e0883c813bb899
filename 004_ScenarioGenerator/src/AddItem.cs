namespace ScenarioGenerator
{
    /// <summary>
    /// Implemented by views or models that accept an item of any type.
    /// </summary>
    public interface AddItem
    {
        void addItem(object item);
    }
}
