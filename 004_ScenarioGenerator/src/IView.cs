using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Supplies the control that displays this object.
    /// </summary>
    internal interface IView
    {
        Control view();
    }
}
