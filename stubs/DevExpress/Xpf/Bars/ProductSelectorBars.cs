// Stands in for DevExpress.Xpf.Bars (ToolBarControl, BarButtonItem, ItemClickEventArgs): a plain WPF
// tool bar whose button items raise ItemClick when clicked.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Bars
{
    public class ToolBarControl : ToolBar
    {
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarButtonItem item)
        {
            Item = item;
        }

        public BarButtonItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class BarButtonItem : BarItem
    {
        public event ItemClickEventHandler ItemClick;

        protected override void OnClick()
        {
            base.OnClick();
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }
}
