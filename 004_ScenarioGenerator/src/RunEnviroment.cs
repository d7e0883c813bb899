using System.Windows;

namespace ScenarioGenerator
{
    /// <summary>
    /// The running WPF application, for code that looks up resources outside a view.
    /// </summary>
    public static class RunEnviroment
    {
        public static Application CurrentApp_
        {
            get { return Application.Current; }
        }
    }
}
