// Stands in for DevExpress.Xpf.Grid TableView.DataControl / FocusedRowHandle, GridControl.CurrentColumn
// and GridColumn.HorizontalHeaderContentAlignment, which the desktop client's (006) grid views set to
// put the caret in a cell of a new row. Plain stand-in: the focused row handle is the index of the
// grid's current item among its rows; the current column and header alignment are kept for the view.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public partial class TableView
    {
        /// <summary>
        /// The grid that shows this view (set when the view is given to the grid).
        /// </summary>
        public GridControl DataControl { get; internal set; }

        /// <summary>
        /// The handle (row index) of the focused row, or -1 when no row is focused.
        /// </summary>
        public int FocusedRowHandle
        {
            get => DataControl == null ? -1 : DataControl.DataController.FindRowByRowValue(DataControl.CurrentItem, 0);
            set
            {
                if (DataControl != null)
                {
                    DataControl.CurrentItem = DataControl.GetRow(value);
                }
            }
        }
    }

    public partial class GridControl
    {
        /// <summary>
        /// The column of the focused cell.
        /// </summary>
        public GridColumn CurrentColumn { get; set; }
    }

    public partial class GridColumnBase
    {
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
    }
}
