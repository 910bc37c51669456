/*
 * Client message reporting the resource provider's loading status; the ProviderLoadedStatus value
 * is passed unchanged to ProviderLoadedStatusChangedMessage, and the class adds no members.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public ResourceProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
