/*
 * Reports the code provider's loading status through the shared ProviderLoadedStatusChangedMessage
 * base; the constructor only passes the status on.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CodeSets
{
    public class CodeProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public CodeProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
