using System.Windows;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Walks the WPF visual tree.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The nearest ancestor of type T, or null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = child == null ? null : GetParent(child);
            while (parent != null)
            {
                if (parent is T found) return found;
                parent = GetParent(parent);
            }

            return null;
        }

        /// <summary>
        /// The first descendant of type T (depth first), or null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;
            var count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found) return found;
                var descendant = FindVisualChild<T>(child);
                if (descendant != null) return descendant;
            }

            return null;
        }

        private static DependencyObject GetParent(DependencyObject child) =>
            child is Visual ? VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
    }
}
