/*
 * Contract for the registry of users known to conversations, keyed by Guid token ids. Its bool
 * results report whether a details update or an offline conversation link took effect.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public interface IConnectedUsersManager
    {
        Guid CreateKnownUserId(string username, string windowsUserSddl);

        ConnectedUserForMessagingDto[] GetAllKnownUsers();

        ConnectedUserForMessagingDto GetKnownUser(Guid userTokenId);

        void RegisterUserTokenId(RegisterUserDetailsConnectedDto userRegistrationDto, int clientId);

        bool UpdateUserDetails(RegisterUserDetailsConnectedDto user);

        bool TryAddOfflineConversationId(Guid userId, Guid conversationId);
    }
}
