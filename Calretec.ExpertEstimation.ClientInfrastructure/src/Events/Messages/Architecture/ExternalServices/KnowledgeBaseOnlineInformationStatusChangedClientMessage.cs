/*
 * Specialises OnlineInformationLoadedStatusChangedClientMessage for the knowledge base. It
 * forwards the status unchanged to the base constructor, which stores it in NewStatus.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ExternalServices
{
    public class KnowledgeBaseOnlineInformationStatusChangedClientMessage : OnlineInformationLoadedStatusChangedClientMessage
    {
        public KnowledgeBaseOnlineInformationStatusChangedClientMessage(OnlineInformationLoadedStatus status) : base(status)
        {
        }
    }
}
