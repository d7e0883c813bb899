/*
 * Holds shared border styling for factory views: a sky-blue brush with a thickness of one unit on
 * every side.
 */
using System.Windows;
using System.Windows.Media;

namespace InstrumentMx
{
    public class StyleVariables
    {
        public StyleVariables() { }

        public class FactoryView
        {
            public FactoryView() { }

            /// <summary>
            /// These are static, non-readonly fields, so reassigning one changes it for every later
            /// reader.
            /// </summary>
            public static Brush BorderBrush = System.Windows.Media.Brushes.SkyBlue;
            public static Thickness BorderThickness = new Thickness(1);
        }
        
    }
}
