using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ScenarioGenerator
{
    /// <summary>
    /// Extension helpers for walking the visual tree between nested TreeViewItem containers.
    /// </summary>
    public static class TreeViewItemExtensions
    {
        /// <summary>
        /// Counts TreeViewItem ancestors, so a top-level item gives 0 and its child gives 1. The
        /// loop body always returns, so it acts as an if.
        /// </summary>
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;

            while ((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }

            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(item);

            // Climbs through template elements such as panels and presenters until it reaches the
            // next item or the owning tree.
            while (!(parent is TreeViewItem || parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            // Returns null when the climb stops at the TreeView, which ends the depth recursion.
            return parent as TreeViewItem;
        }
    }
}
