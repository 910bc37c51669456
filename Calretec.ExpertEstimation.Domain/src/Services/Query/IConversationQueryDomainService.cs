/*
 * Looks up chat conversations by id, the conversation shared by a given set of users, those
 * involving one user, or all conversations.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IConversationQueryDomainService
    {
        Conversation GetConversationForUsers(Guid[] userIds);
        Conversation[] GetConversationsForUser(Guid userId);
        Conversation[] GetConversations();

        Conversation GetConversation(Guid conversationId);
    }
}
