/*
 * Has no constructor, so the conversation id and the array of ConversationMessageModel are set
 * through an object initializer. The array is held by reference and may be null if it is never
 * set.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Conversation
{
    public class NewConversationMessagesReceivedClientMessage : ClientMessageBase
    {
        public Guid ConversationId { get; set; }
        public ConversationMessageModel[] Messages { get; set; }
    }
}
