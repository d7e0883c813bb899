// Stand-in for the MahApps.Metro tab controls (library not served by any registry): plain WPF tab
// controls under the names the project's XAML uses.
namespace MahApps.Metro.Controls
{
    public class MetroTabControl : System.Windows.Controls.TabControl
    {
    }

    /// <summary>
    /// The library animates the change of tab; here the tab simply changes.
    /// </summary>
    public class MetroAnimatedTabControl : MetroTabControl
    {
    }

    public class MetroTabItem : System.Windows.Controls.TabItem
    {
    }
}
