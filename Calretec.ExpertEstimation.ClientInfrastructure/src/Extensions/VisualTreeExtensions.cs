using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The element's ancestors, nearest first: visual parents, or the logical parent where an
        /// element has no visual one (e.g. inside a popup).
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualParents(this DependencyObject element)
        {
            var current = element == null ? null : GetParent(element);
            while (current != null)
            {
                yield return current;
                current = GetParent(current);
            }
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            var parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
