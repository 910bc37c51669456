using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// A grid column that names the help topic shown when the user asks for help on it.
    /// </summary>
    public class GridColumnWithSavvyHelpTarget : GridColumn
    {
        public SavvyHelpTarget SavvyHelpTarget { get; set; }
    }

    /// <summary>
    /// The tree view of the client's grids.
    /// </summary>
    public class TreeListViewEx : TreeListView
    {
    }
}
