/*
 * Contract for an object that can hand back a WPF Control to show itself.
 */
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public interface IView
    {
        Control view();
    }
}
