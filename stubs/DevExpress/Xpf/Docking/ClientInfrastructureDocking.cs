// Stands in for DevExpress.Xpf.Docking (LayoutPanel) as the client infrastructure (007) uses it:
// a dock panel holding one view.
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class LayoutPanel : ContentControl
    {
        public object Caption { get; set; }
    }
}
