namespace ScenarioGenerator
{
    /// <summary>
    /// Implemented by holders that can remove an untyped item.
    /// </summary>
    public interface DeleteItem
    {
        void deleteItem(object item);
    }
}
