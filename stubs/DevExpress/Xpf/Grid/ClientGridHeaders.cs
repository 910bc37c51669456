// Stands in for the header elements of DevExpress.Xpf.Grid (GridColumnHeader, BandHeaderControl,
// ColumnHeaderDockPanel): plain WPF elements a grid's column and band headers are made of; their
// template parts are found by name (PART_Border, PART_LayoutPanel).
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public class GridColumnHeader : ContentControl
    {
    }

    public class BandHeaderControl : ContentControl
    {
    }

    public class ColumnHeaderDockPanel : DockPanel
    {
    }
}
