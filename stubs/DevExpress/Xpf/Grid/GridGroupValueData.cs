// Stands in for DevExpress.Xpf.Grid.GridGroupValueData and the rows container of a group row: the
// data context of a group header, which leads to the group's row and the data rows inside it.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Grid
{
    public class GridGroupValueData
    {
        public RowData RowData { get; set; }

        public object Value { get; set; }
    }

    public class RowsContainer
    {
        public ObservableCollection<RowData> Items { get; } = new ObservableCollection<RowData>();
    }

    public partial class RowData
    {
        /// <summary>
        /// The data rows under a group row; empty for a data row.
        /// </summary>
        public RowsContainer DataRowsContainer { get; } = new RowsContainer();
    }
}
