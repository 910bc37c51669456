using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// The table view of the client's grids.
    /// </summary>
    public class TableViewEx : TableView
    {
    }
}
