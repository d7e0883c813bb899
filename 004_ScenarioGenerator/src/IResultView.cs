using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Supplies the control that displays results.
    /// </summary>
    internal interface IResultView
    {
        Control resultView();
    }
}
