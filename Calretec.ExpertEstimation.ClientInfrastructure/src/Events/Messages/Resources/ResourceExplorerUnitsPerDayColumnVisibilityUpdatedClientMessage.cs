/*
 * Client message for the resource explorer units per day column; its constructor passes both flags
 * unchanged to NotScopedColumnUsabilityUpdatedMessage and adds nothing.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceExplorerUnitsPerDayColumnVisibilityUpdatedClientMessage : NotScopedColumnUsabilityUpdatedMessage
    {
        public ResourceExplorerUnitsPerDayColumnVisibilityUpdatedClientMessage(bool isColumnInColumnChooser, bool isColumnReadOnly) : base(isColumnInColumnChooser, isColumnReadOnly)
        {
        }
    }
}
