/*
 * Exposes conversation lookups by passing each request's key to the conversation manager and
 * wrapping the result in the matching response type.
 */
using System.Linq;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ConversationQueryService: IConversationQueryService
    {
        private readonly IConversationManager _conversationManager;

        public ConversationQueryService(IConversationManager conversationManager)
        {
            _conversationManager = conversationManager;
        }

        public GetConversationResponse GetConversation(GetConversationRequest request)
        {
            return new GetConversationResponse
            {
                Conversation = _conversationManager.GetConversation(request.ConversationId)
            };
        }

        /// <summary>
        /// ToList evaluates the manager's sequence once, so the response holds a fixed list of
        /// conversations for the given user token.
        /// </summary>
        public GetConversationsForUserResponse GetConversationsForUser(GetConversationsForUserRequest request)
        {
            return new GetConversationsForUserResponse
            {
                Conversations = _conversationManager.GetConversationsForUser(request.UserToken).ToList()
            };
        }
    }
}
