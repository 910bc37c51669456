// Stands in for DevExpress.Xpf.Grid TableView.MoveLastRow, GridControl.SelectItem,
// RowDoubleClickEventArgs.HitInfo, GridColumn.MinWidth / HeaderTemplate,
// GridColumnCollection.GetColumnByFieldName and BaseEdit.EditCore, which the desktop client's (006)
// cost schedule, go-to-line and matrix detail views call. Plain stand-in over the stand-in grid's
// rows (row handle = row index).
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public partial class TableView
    {
        /// <summary>
        /// Focuses the last row of the grid.
        /// </summary>
        public void MoveLastRow()
        {
            if (DataControl != null && DataControl.VisibleRowCount > 0)
            {
                FocusedRowHandle = DataControl.VisibleRowCount - 1;
            }
        }
    }

    public partial class GridControl
    {
        /// <summary>
        /// Adds the row with the given handle to the selection.
        /// </summary>
        public void SelectItem(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null)
            {
                return;
            }

            if (!SelectedItems.Contains(row))
            {
                SelectedItems.Add(row);
            }

            SelectedItem = row;
        }
    }

    public partial class GridColumnBase
    {
        public double MinWidth { get; set; }

        public DataTemplate HeaderTemplate { get; set; }
    }

    public static class GridColumnCollectionExtensions
    {
        /// <summary>
        /// The column bound to the field, or null.
        /// </summary>
        public static GridColumn GetColumnByFieldName(this GridColumnCollection columns, string fieldName)
        {
            return columns.FirstOrDefault(column => column.FieldName == fieldName);
        }
    }

    /// <summary>
    /// Where in a grid view a mouse action happened: the row under it.
    /// </summary>
    public abstract class GridViewHitInfoBase
    {
        internal GridViewHitInfoBase(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class BaseEdit
    {
        /// <summary>
        /// The inner control that does the editing (e.g. the text box of a text editor).
        /// </summary>
        public FrameworkElement EditCore { get; set; }
    }
}
