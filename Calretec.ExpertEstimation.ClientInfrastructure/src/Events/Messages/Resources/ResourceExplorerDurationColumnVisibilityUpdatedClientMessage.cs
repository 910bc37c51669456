/*
 * Client message for the resource explorer duration column; the in-chooser and read-only flags go
 * unchanged to NotScopedColumnUsabilityUpdatedMessage, and nothing else is added.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceExplorerDurationColumnVisibilityUpdatedClientMessage : NotScopedColumnUsabilityUpdatedMessage
    {
        public ResourceExplorerDurationColumnVisibilityUpdatedClientMessage(bool isColumnInColumnChooser, bool isColumnReadOnly) : base(isColumnInColumnChooser, isColumnReadOnly)
        {
        }
    }
}
