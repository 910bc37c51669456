using System.IO;
using System.Text;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// Saves a grid's layout as text for the user settings and restores it from that text (the
    /// grid counterpart of PivotGridLayoutHelper).
    /// </summary>
    public static class GridLayoutHelper
    {
        public static string GetLayout(GridControl grid)
        {
            using (var stream = new MemoryStream())
            {
                grid.SaveLayoutToStream(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// An empty layout leaves the grid as it is.
        /// </summary>
        public static void RestoreLayout(string layout, GridControl grid)
        {
            if (string.IsNullOrWhiteSpace(layout))
            {
                return;
            }

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(layout)))
            {
                grid.RestoreLayoutFromStream(stream);
            }
        }
    }
}
