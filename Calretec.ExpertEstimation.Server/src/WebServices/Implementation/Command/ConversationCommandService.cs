/*
 * Forwards conversation commands to the conversation manager and wraps its results in response
 * objects. Direct conversations between two users are looked up among existing conversations by
 * their user tokens. A new one is created only when none matches.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Unlike the other command services, this one has no base class and calls the manager
    /// directly, without ExecuteWork.
    /// </summary>
    public class ConversationCommandService : IConversationCommandService
    {
        private readonly IConversationManager _conversationManager;

        public ConversationCommandService(IConversationManager conversationManager)
        {
            _conversationManager = conversationManager;
        }

        public SendConversationTextMessageResponse SendConversationTextMessage(SendConversationTextMessageRequest request)
        {
            var messageResponse = _conversationManager.SendClientTextMessage(request.MessageRequest);
            return new SendConversationTextMessageResponse
            {
                MessageResponse = messageResponse
            };
        }

        public SendConversationDataMessageResponse SendConversationDataMessage(SendConversationDataMessageRequest request)
        {
            var messageResponse = _conversationManager.SendClientDataMessage(request.MessageRequest);
            return new SendConversationDataMessageResponse
            {
                MessageResponse = messageResponse
            };
        }

        public GetOrCreateDirectConversationResponse GetOrCreateDirectConversation(GetOrCreateDirectConversationRequest request)
        {
            // The current user's token comes first in the array. ResolveConversation compares
            // token lists against each other in both directions, so the order matters only for
            // what is passed to CreateConversation.
            var tokens = new[] { request.CurrentUserId, request.ConnectedUserId };
            return new GetOrCreateDirectConversationResponse
            {
                Conversation = ResolveConversation(tokens)
            };
        }

        public SetConversationLastViewedToNowResponse SetConversationLastViewedToNow(SetConversationLastViewedToNowRequest request)
        {
            _conversationManager.SetConversationLastViewedToNow(request.ConversationId, request.UserTokenId);
            return new SetConversationLastViewedToNowResponse();
        }

        private ConversationDto ResolveConversation(Guid[] userTokens)
        {
            // ContainsAll is applied both ways, so a conversation's tokens must cover the given
            // tokens and the given tokens must cover the conversation's. FirstOrDefault takes the
            // first such conversation, and a null result falls through to creating a new one with
            // the given tokens.
            var foundConversation = _conversationManager.GetConversations().FirstOrDefault(i => i.UserTokens.ContainsAll(userTokens) && userTokens.ContainsAll(i.UserTokens));
            return foundConversation ?? _conversationManager.CreateConversation(userTokens);
        }
    }
}
