// Stand-in for the MahApps.Metro UI library (not served by any registry): the namespace that the
// project's files name in `using` directives but take no type from. It needs one type to exist.
namespace MahApps.Metro
{
    internal static class NamespaceHolder
    {
    }
}
