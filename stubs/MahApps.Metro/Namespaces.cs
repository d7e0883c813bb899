// Stand-in for the MahApps.Metro UI library (not served by any registry): the namespaces that the
// project's files name in `using` directives but take no type from. Each needs one type to exist.
namespace MahApps.Metro
{
    internal static class NamespaceHolder
    {
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    internal static class NamespaceHolder
    {
    }
}
