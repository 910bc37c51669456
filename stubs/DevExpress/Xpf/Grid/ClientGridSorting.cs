// Stands in for DevExpress.Xpf.Grid.GridControl's sorting calls (ClearSorting, SortBy): the grid
// keeps its sort columns in SortInfo.
namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        /// <summary>
        /// Drops every sort column.
        /// </summary>
        public void ClearSorting() => SortInfo.Clear();

        /// <summary>
        /// Sorts the rows by the column, after the columns they are already sorted by.
        /// </summary>
        public void SortBy(GridColumn column, ColumnSortOrder sortOrder = ColumnSortOrder.Ascending)
        {
            if (column == null) return;
            SortInfo.Add(new GridSortInfo(column.FieldName, sortOrder));
        }
    }
}
