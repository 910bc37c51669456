// Stands in for DevExpress.Xpf.Grid DataControlBase.GetSelectedRowHandles, which the desktop
// client's (006) grid copy calls; declared here on the grid, beside its SelectionMode. Plain
// stand-in: the handles (row indexes) of the selected rows in row order, or, without multiple
// selection, the focused row's handle.
using System.Linq;

namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        public int[] GetSelectedRowHandles()
        {
            var selected = SelectionMode == MultiSelectMode.None ? new[] { CurrentItem } : SelectedItems.Cast<object>();
            return selected.Select(row => DataController.FindRowByRowValue(row, 0)).Where(handle => handle >= 0).OrderBy(handle => handle).ToArray();
        }
    }
}
