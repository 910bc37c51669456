/*
 * Holds a conversation's id, participant user ids, direct-message flag and messages, and records,
 * per Windows user SDDL string, when the conversation was last opened; AddMessages takes concrete
 * ConversationMessageModel objects and returns interface-typed messages.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
    public interface IConversationModel
    {
        Guid Id { get; set; }
        Guid[] ConversationUserIds { get; }
        bool IsDirectMessage { get; }
        IEnumerable<IConversationMessageModel> AddMessages(IEnumerable<ConversationMessageModel> messageModels);
        IEnumerable<IConversationMessageModel> Messages { get; }
        DateTime? GetLastOpenedForUser(string windowsUserSddl);
        void SetLastOpenedToNow(string windowsUserSddl);
    }
}
