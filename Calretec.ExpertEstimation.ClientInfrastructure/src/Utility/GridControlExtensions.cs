using System.Collections.Generic;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Utility
{
    public static class GridControlExtensions
    {
        /// <summary>
        /// The rows the grid currently shows (in visible order) that are of type T; rows hidden by
        /// a filter or a collapsed parent are not included.
        /// </summary>
        public static IEnumerable<T> GetVisibleItems<T>(this DataControlBase grid) where T : class
        {
            for (var visibleIndex = 0; visibleIndex < grid.VisibleRowCount; visibleIndex++)
            {
                if (grid.GetRow(grid.GetRowHandleByVisibleIndex(visibleIndex)) is T item)
                {
                    yield return item;
                }
            }
        }
    }
}
