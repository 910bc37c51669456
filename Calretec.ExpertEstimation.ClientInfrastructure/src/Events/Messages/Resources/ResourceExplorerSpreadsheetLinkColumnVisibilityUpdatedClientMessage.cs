/*
 * Client message for the resource explorer spreadsheet link column; the two flags go straight to
 * NotScopedColumnUsabilityUpdatedMessage, with no members of its own.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceExplorerSpreadsheetLinkColumnVisibilityUpdatedClientMessage : NotScopedColumnUsabilityUpdatedMessage
    {
        public ResourceExplorerSpreadsheetLinkColumnVisibilityUpdatedClientMessage(bool isColumnInColumnChooser, bool isColumnReadOnly) : base(isColumnInColumnChooser, isColumnReadOnly)
        {
        }
    }
}
