// Stands in for DevExpress.Xpf.Docking.DockLayoutManager, the dock host of the desktop client's (006)
// workspace: a plain content control holding its root layout group.
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : ContentControl
    {
        public LayoutGroup LayoutRoot { get; set; }
    }
}
