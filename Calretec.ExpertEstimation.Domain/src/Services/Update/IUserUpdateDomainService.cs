/*
 * Declares user updates: adding users one at a time or in bulk, changing details, online status
 * and offline message ids.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    using Calretec.ExpertEstimation.Domain.ConversationEntities;
    using System;

    public interface IUserUpdateDomainService
    {
        User AddUser(string userName, string windowsUserSddl);

        void AddMany(User[] users);
        /// <summary>
        /// UpdateUserDetails and TryAddOfflineEmailMessageId report their outcome as a bool rather
        /// than throwing or returning a response.
        /// </summary>
        bool UpdateUserDetails(User updatedUser);
        void SetOnlineStatus(Guid userId, bool online);
        bool TryAddOfflineEmailMessageId(Guid userId, Guid conversationId);

        void ClearOfflineMessageIds(Guid userId);
    }
}
