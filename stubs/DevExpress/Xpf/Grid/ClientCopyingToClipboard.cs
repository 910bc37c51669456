// Stands in for DevExpress.Xpf.Grid.CopyingToClipboardEventArgs: raised before the grid copies its
// selected cells; setting Handled stops the grid's own copy. Plain stand-in: the view that hosts
// the grid raises it (the grid's CopyingToClipboard event).
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public class CopyingToClipboardEventArgs : RoutedEventArgs
    {
        public CopyingToClipboardEventArgs(DataViewBase view, int[] rowHandles, bool copyHeader)
        {
            View = view;
            RowHandles = rowHandles;
            CopyHeader = copyHeader;
        }

        public DataViewBase View { get; }

        public int[] RowHandles { get; }

        public bool CopyHeader { get; }
    }

    public delegate void CopyingToClipboardEventHandler(object sender, CopyingToClipboardEventArgs e);

    public partial class GridControl
    {
        public event CopyingToClipboardEventHandler CopyingToClipboard;
    }
}
