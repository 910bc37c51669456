// Stands in for DevExpress.Xpf.Grid.GridControl.RefreshData and CopySelectedItemsToClipboard, which
// the desktop client's (006) views call. Plain stand-in: RefreshData works the total summaries out
// again (the rows are read from ItemsSource on each use); the copy puts the selected rows' display
// texts of the visible columns on the clipboard as tab-separated lines.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        public void RefreshData()
        {
            UpdateTotalSummary();
        }

        public void CopySelectedItemsToClipboard()
        {
            var rows = Rows;
            var columns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            var lines = new List<string>();
            foreach (var item in SelectedItems.Cast<object>())
            {
                var handle = rows.IndexOf(item);
                if (handle < 0)
                {
                    continue;
                }

                lines.Add(string.Join("\t", columns.Select(c => GetCellDisplayText(handle, c) ?? string.Empty)));
            }

            if (lines.Count > 0)
            {
                Clipboard.SetText(string.Join("\r\n", lines));
            }
        }
    }
}
