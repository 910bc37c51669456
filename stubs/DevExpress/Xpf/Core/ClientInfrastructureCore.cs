// Stands in for DevExpress.Xpf.Core helpers and layout serialization events as the client
// infrastructure (007) uses them: finding a parent in the visual tree, and the events raised
// while a control's layout is saved (whether a property is saved, creating collection items).
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static partial class LayoutHelper
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual (or logical) tree, or null.
        /// </summary>
        public static T FindParentObject<T>(DependencyObject child) where T : DependencyObject
        {
            var current = child;
            while (current != null)
            {
                current = current is Visual || current is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
                if (current is T found) return found;
            }

            return null;
        }
    }
}

namespace DevExpress.Xpf.Core.Serialization
{
    public class AllowPropertyEventArgs : RoutedEventArgs
    {
        public AllowPropertyEventArgs(RoutedEvent routedEvent, object source, DependencyProperty dependencyProperty)
            : base(routedEvent, source)
        {
            DependencyProperty = dependencyProperty;
            Allow = true;
        }

        public DependencyProperty DependencyProperty { get; }

        public bool Allow { get; set; }
    }

    public delegate void AllowPropertyEventHandler(object sender, AllowPropertyEventArgs e);

    public class XtraCreateCollectionItemEventArgs : EventArgs
    {
        public XtraCreateCollectionItemEventArgs(string collectionName, IList collection, object collectionItem)
        {
            CollectionName = collectionName;
            Collection = collection;
            CollectionItem = collectionItem;
        }

        public string CollectionName { get; }

        public IList Collection { get; }

        public object CollectionItem { get; set; }
    }

    public delegate void XtraCreateCollectionItemEventHandler(object sender, XtraCreateCollectionItemEventArgs e);

    /// <summary>
    /// Layout serialization: the routed event asking whether a property is saved, and the
    /// handlers that create the items of saved collections on restore.
    /// </summary>
    public static class DXSerializer
    {
        public static readonly RoutedEvent AllowPropertyEvent = EventManager.RegisterRoutedEvent(
            "AllowProperty", RoutingStrategy.Direct, typeof(AllowPropertyEventHandler), typeof(DXSerializer));

        private static readonly DependencyProperty CreateCollectionItemHandlersProperty = DependencyProperty.RegisterAttached(
            "CreateCollectionItemHandlers", typeof(XtraCreateCollectionItemEventHandler), typeof(DXSerializer));

        public static void AddCreateCollectionItemEventHandler(DependencyObject d, XtraCreateCollectionItemEventHandler handler)
        {
            var current = (XtraCreateCollectionItemEventHandler)d.GetValue(CreateCollectionItemHandlersProperty);
            d.SetValue(CreateCollectionItemHandlersProperty, current + handler);
        }

        public static void RemoveCreateCollectionItemEventHandler(DependencyObject d, XtraCreateCollectionItemEventHandler handler)
        {
            var current = (XtraCreateCollectionItemEventHandler)d.GetValue(CreateCollectionItemHandlersProperty);
            d.SetValue(CreateCollectionItemHandlersProperty, current - handler);
        }
    }
}

namespace DevExpress.Xpf.Core.Drawing.Themes
{
    /// <summary>
    /// The theme a control is drawn with (the stand-in draws with the WPF defaults).
    /// </summary>
    public static class ThemeNames
    {
        public const string Default = "Default";
    }
}
