/*
 * Carries a new OnlineInformationLoadedStatus, set by the constructor into NewStatus. The setter
 * is public, and subclasses such as the knowledge base message reuse this constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ExternalServices
{
    public class OnlineInformationLoadedStatusChangedClientMessage : ClientMessageBase
    {
        public OnlineInformationLoadedStatusChangedClientMessage(OnlineInformationLoadedStatus status)
        {
            NewStatus = status;
        }

        public OnlineInformationLoadedStatus NewStatus { get; set; }
    }
}
