// Stands in for DevExpress.Xpf.LayoutControl (LayoutControl, LayoutItem), the form layout panel
// of the desktop client's (006) property views: a plain stack panel of labelled items.
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutControl : StackPanel
    {
    }

    /// <summary>
    /// An item of a layout control: a label beside its content.
    /// </summary>
    public class LayoutItem : ContentControl
    {
        public object Label { get; set; }
    }
}
