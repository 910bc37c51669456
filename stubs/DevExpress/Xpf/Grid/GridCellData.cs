// Stands in for DevExpress.Xpf.Grid.GridCellData and RowData: the data context of a grid cell, which
// leads to the row's item.
namespace DevExpress.Xpf.Grid
{
    public partial class RowData
    {
        public object Row { get; set; }
    }

    public partial class GridCellData
    {
        public RowData RowData { get; set; }

        public object Value { get; set; }
    }
}
