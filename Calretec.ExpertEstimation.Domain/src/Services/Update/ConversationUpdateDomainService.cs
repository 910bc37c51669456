/*
 * Stores conversations and their messages through a conversation repository, reading the user
 * repository only to learn whether a message's recipient is online. Each message operation loads
 * the conversation by id, changes it in memory and then passes the whole object back to Update.
 * The bool methods return false and store nothing when no conversation has the given id.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    using System;
    using System.Linq;
    using ConversationEntities;
    using Enums.Conversation;
    using Repositories.Conversations;

    public class ConversationUpdateDomainService : IConversationUpdateDomainService
    {
        private readonly IConversationRepository _conversationRepository;
        private readonly IUserRepository _userRepository;

        public ConversationUpdateDomainService(IConversationRepository conversationRepository, IUserRepository userRepository)
        {
            _conversationRepository = conversationRepository;
            this._userRepository = userRepository;
        }

        public Conversation AddConversation(Conversation conversation)
        {
            this._conversationRepository.Add(conversation);

            return conversation;
        }

        public void AddMany(Conversation[] conversations)
        {
            this._conversationRepository.AddMany(conversations);
        }

        public bool AddMessage(Guid conversationId, Guid senderId, byte[] payload, PayloadDataType payloadDataType, string message, Guid messageId, DateTime messageSentTime)
        {
            var conversation = this._conversationRepository.Get(conversationId);
            if (conversation == null)
            {
                return false;
            }

            // The recipient is the first token that differs from the sender. If every token equals
            // senderId, FirstOrDefault yields Guid.Empty, and that id is looked up too.
            var otherParticipant = conversation.UserTokens.FirstOrDefault(t => t != senderId);
            var recipient = this._userRepository.Get(otherParticipant);

            // An unknown recipient counts as offline.
            var recipientOnline = false;
            if (recipient != null)
            {
                recipientOnline = recipient.IsOnline;
            }

            conversation.AddMessage(senderId, payload, payloadDataType, message, messageId, messageSentTime, recipientOnline);
            this._conversationRepository.Update(conversationId, conversation);
            return true;
        }

        public bool MarkMessagesAsRead(Guid userTokenId, Guid conversationId)
        {
            var conversation = this._conversationRepository.Get(conversationId);
            if (conversation == null)
            {
                return false;
            }

            // Only messages from other participants are marked, so the reader's own messages keep
            // their Seen flag. ToArray collects the matches before any flag changes.
            foreach (var message in conversation.Messages.Where(i => i.SenderToken != userTokenId && !i.Seen).ToArray())
            {
                message.Seen = true;
            }

            this._conversationRepository.Update(conversationId, conversation);
            return true;
        }

        public void SetLastViewedTimeToNow(Guid conversationId, string userWindowsUserSddl)
        {
            var conversation = this._conversationRepository.Get(conversationId);
            // The null-conditional call skips the timestamp change when no conversation has that
            // id.
            conversation?.SetConversationLastViewedToNow(userWindowsUserSddl);

            this._conversationRepository.Update(conversationId, conversation);
        }
    }
}
