namespace ScenarioGenerator
{
    /// <summary>
    /// Lets a view be given one or two view models after it is constructed.
    /// </summary>
    public interface ISetViewModel<T>
    {
        void setViewModel(T vm);
    }

    public interface ISetViewModel2<T1, T2>
    {
        void setViewModel(T1 vm1, T2 vm2);
    }
}
