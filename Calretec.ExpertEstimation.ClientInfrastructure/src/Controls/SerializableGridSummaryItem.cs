using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// A total summary item of the client's grids that is restored from a saved layout in place
    /// of the default item (see ZoomableGridControl).
    /// </summary>
    public class SerializableGridSummaryItem : GridSummaryItem
    {
    }
}
