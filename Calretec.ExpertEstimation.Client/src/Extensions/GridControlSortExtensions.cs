using System.Linq;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    public static class GridControlSortExtensions
    {
        /// <summary>
        /// The column the grid's rows are sorted by first (field and order), or null when the rows
        /// are in their own order. Paste builders read it to place pasted rows as the user sees them.
        /// </summary>
        public static GridSortInfo GetSortInfo(this GridControl grid)
        {
            var sortInfo = grid?.SortInfo.FirstOrDefault();
            return sortInfo == null ? null : new GridSortInfo(sortInfo.FieldName, sortInfo.SortOrder);
        }
    }
}
