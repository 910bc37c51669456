using System.IO;
using System.Text;
using DevExpress.Xpf.PivotGrid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// Saves a pivot grid's layout as text for the user settings and restores it from that text.
    /// </summary>
    public static class PivotGridLayoutHelper
    {
        public static string GetLayout(PivotGridControl pivotGrid)
        {
            using (var stream = new MemoryStream())
            {
                pivotGrid.SaveLayoutToStream(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// An empty layout leaves the pivot grid as it is.
        /// </summary>
        public static void RestoreLayout(string layout, PivotGridControl pivotGrid)
        {
            if (string.IsNullOrWhiteSpace(layout))
            {
                return;
            }

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(layout)))
            {
                pivotGrid.RestoreLayoutFromStream(stream);
            }
        }
    }
}
