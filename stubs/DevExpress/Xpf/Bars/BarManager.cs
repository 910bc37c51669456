// Stands in for DevExpress.Xpf.Bars.BarManager, Bar, BarDockInfo and the item links of the
// desktop client's (006) note tool bars: the manager holds its items and bars around its content;
// a bar holds its items and the links that name them (BarItemName).
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    public enum BarContainerType
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        Floating
    }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; } = BarContainerType.Top;
    }

    public class BarItemCollection : ObservableCollection<BarItem>
    {
    }

    /// <summary>
    /// A tool bar: its items and links, shown where its dock info says.
    /// </summary>
    [ContentProperty("Items")]
    public class Bar : FrameworkContentElement
    {
        public string Caption { get; set; }

        public BarDockInfo DockInfo { get; set; } = new BarDockInfo();

        public BarItemCollection Items { get; } = new BarItemCollection();

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class BarCollection : ObservableCollection<Bar>
    {
    }

    /// <summary>
    /// Holds the items and bars of a view around its content; a link finds its item by name here.
    /// </summary>
    public class BarManager : ContentControl
    {
        public BarItemCollection Items { get; } = new BarItemCollection();

        public BarCollection Bars { get; } = new BarCollection();
    }

    public partial class BarItemLink
    {
        /// <summary>
        /// The name of the item the link shows (found through the bar manager).
        /// </summary>
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }
}
