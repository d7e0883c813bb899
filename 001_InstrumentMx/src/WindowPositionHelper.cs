/*
 * Centers a child window over its owner from their current Top, Left, Width and Height, and does
 * nothing if either is null.
 */
using System.Windows;

namespace InstrumentMx
{
    public class WindowPositionHelper
    {
        public static void center_position(Window owner, Window child)
        {
            if (owner != null && child != null)
            {
                // Example: owner Top 100 and Height 600 with child Height 200 gives child Top 100
                // + (600 - 200) / 2 = 300.
                child.Top = owner.Top + (owner.Height - child.Height) / 2.0d;
                child.Left = owner.Left + (owner.Width - child.Width) / 2.0d;
            }
        }
    }
}
