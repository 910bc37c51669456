/*
 * Contract for conversations and their messages. It sends text or data messages through request
 * DTOs, reads conversations by id, by user token or all at once, creates one from a set of user
 * tokens, and tracks what each user has read.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public interface IConversationManager
    {
        SendConversationMessageResponseDto SendClientTextMessage(SendConversationTextMessageRequestDto request);

        SendConversationMessageResponseDto SendClientDataMessage(SendConversationDataMessageRequestDto request);

        ConversationDto GetConversation(Guid conversationId);

        IEnumerable<ConversationDto> GetConversationsForUser(Guid userToken);

        IEnumerable<ConversationDto> GetConversations();

        ConversationDto CreateConversation(Guid[] userTokens);

        bool MarkMessagesAsSeen(Guid conversationId, Guid userTokenId);
        /// <summary>
        /// Unlike MarkMessagesAsSeen, this returns no success flag.
        /// </summary>
        void SetConversationLastViewedToNow(Guid conversationId, Guid userTokenId);
    }
}
