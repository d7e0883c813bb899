/*
 * Contract for any object that can hand out a WPF Control as its view.
 */
using DatabaseLayer;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public interface IView
    {
        Control view();
    }
}
