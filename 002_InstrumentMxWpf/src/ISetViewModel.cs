/*
 * Contract for a view that gets its model of type T through one setViewModel call after it is
 * constructed.
 */
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public interface ISetViewModel<T>
    {
        void setViewModel(T vm);
    }
}
