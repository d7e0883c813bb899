/*
 * Lets an object supply a WPF Control that displays it.
 */
using System.Windows.Controls;

namespace InstrumentMx
{
    public interface IView
    {
        Control view();

    }
}
