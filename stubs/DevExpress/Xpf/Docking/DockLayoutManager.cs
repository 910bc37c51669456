// Stands in for DevExpress.Xpf.Docking.DockLayoutManager, the dock host of the desktop client's (006)
// tabs: a plain content control holding the layout panels it docks.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : ContentControl
    {
        public ObservableCollection<LayoutPanel> Panels { get; } = new ObservableCollection<LayoutPanel>();
    }
}
