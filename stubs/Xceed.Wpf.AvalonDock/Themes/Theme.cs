// Stand-in for the Xceed AvalonDock themes (library not served by any registry): each theme gives the
// docking manager its background and text colours; the library's full control styles are not copied.
using System.Windows;
using System.Windows.Media;

namespace Xceed.Wpf.AvalonDock.Themes
{
    public abstract class Theme : DependencyObject
    {
        internal abstract Color BackgroundColor { get; }
        internal abstract Color ForegroundColor { get; }
    }

    public class AeroTheme : Theme
    {
        internal override Color BackgroundColor { get { return Color.FromRgb(0xD6, 0xE2, 0xF2); } }
        internal override Color ForegroundColor { get { return Colors.Black; } }
    }

    public class Vs2013DarkTheme : Theme
    {
        internal override Color BackgroundColor { get { return Color.FromRgb(0x2D, 0x2D, 0x30); } }
        internal override Color ForegroundColor { get { return Color.FromRgb(0xF1, 0xF1, 0xF1); } }
    }

    public class Vs2013LightTheme : Theme
    {
        internal override Color BackgroundColor { get { return Color.FromRgb(0xEE, 0xEE, 0xF2); } }
        internal override Color ForegroundColor { get { return Color.FromRgb(0x1E, 0x1E, 0x1E); } }
    }
}
