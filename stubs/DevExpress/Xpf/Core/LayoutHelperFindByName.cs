// Stands in for DevExpress.Xpf.Core.Native.LayoutHelper.FindElementByName: the first element of
// the given name below an element in the visual tree (its template parts included).
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static partial class LayoutHelper
    {
        public static FrameworkElement FindElementByName(FrameworkElement root, string name)
        {
            if (root == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            var count = VisualTreeHelper.GetChildrenCount(root);
            for (var i = 0; i < count; i++)
            {
                if (VisualTreeHelper.GetChild(root, i) is FrameworkElement child)
                {
                    if (child.Name == name)
                    {
                        return child;
                    }

                    var found = FindElementByName(child, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }
    }
}
