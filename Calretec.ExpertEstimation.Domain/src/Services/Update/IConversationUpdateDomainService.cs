/*
 * Declares conversation writes: adding one or many conversations, appending a message with payload
 * bytes, payload type, text, id and sent time, marking messages read for a user token, and setting
 * a last-viewed time keyed by an SDDL string.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Enums.Conversation;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IConversationUpdateDomainService
    {
        Conversation AddConversation(Conversation conversation);
        void AddMany(Conversation[] conversations);
        bool AddMessage(Guid conversationId, Guid senderId, byte[] payload, PayloadDataType payloadDataType, string message, Guid messageId, DateTime messageSentTime);
        bool MarkMessagesAsRead(Guid userTokenId, Guid conversationId);
        void SetLastViewedTimeToNow(Guid conversationId, string userWindowsUserSddl);
    }
}
