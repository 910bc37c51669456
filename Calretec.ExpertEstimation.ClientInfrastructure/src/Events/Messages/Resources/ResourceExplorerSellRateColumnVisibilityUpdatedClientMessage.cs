/*
 * Client message for the resource explorer sell rate column; both flags are passed unchanged to
 * NotScopedColumnUsabilityUpdatedMessage, and the class adds no members.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceExplorerSellRateColumnVisibilityUpdatedClientMessage : NotScopedColumnUsabilityUpdatedMessage
    {
        public ResourceExplorerSellRateColumnVisibilityUpdatedClientMessage(bool isColumnInColumnChooser, bool isColumnReadOnly) : base(isColumnInColumnChooser, isColumnReadOnly)
        {
        }
    }
}
