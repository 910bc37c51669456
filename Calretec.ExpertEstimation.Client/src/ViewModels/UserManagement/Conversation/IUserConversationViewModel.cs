/*
 * Contract for a chat view model that loads a conversation with a target user by token, unloads
 * it, and exposes the conversation id and active flag.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.UserManagement.Conversation
{
    public interface IUserConversationViewModel
    {
        bool ChatIsActive { get; set; }

        void LoadConversation(Guid targetUserToken);

        void UnloadConversation();

        Guid ConversationId { get; }
    }
}
