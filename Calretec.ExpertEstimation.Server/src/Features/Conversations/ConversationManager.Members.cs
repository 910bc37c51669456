/*
 * Field declarations for the conversation manager: the live client registry, query and update
 * services for conversations and users, and a mail sender.
 */
using S = Calretec.ExpertEstimation.Server.Properties.Resources;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    partial class ConversationManager
    {
        private readonly IConnectedClientManager _connectedClientManager;
        /// <summary>
        /// Conversation reads and writes go through separate query and update services.
        /// </summary>
        private readonly IConversationQueryDomainService _conversationQueryDomainService;
        private readonly IConversationUpdateDomainService _conversationUpdateDomainService;
        private readonly ISendMailMessages _mailSendingService;
        private readonly IUserQueryDomainService _userQueryDomainService;
    }
}
