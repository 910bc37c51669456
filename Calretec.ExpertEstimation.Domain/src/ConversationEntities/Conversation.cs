using System;
using System.Collections.Generic;
using System.Linq;
using LiteDB;
using Calretec.ExpertEstimation.Enums.Conversation;
using Storage.Models;

namespace Calretec.ExpertEstimation.Domain.ConversationEntities
{
    public class Conversation : StorageEntity
    {
        public Conversation()
        {
            // Start every collection empty rather than null, so IsDirect, AddMessage and the LINQ
            // calls on these arrays never meet a null reference on a fresh conversation.
            this.UserTokens = new Guid[0];
            this.Messages = new ConversationMessage[0];
            this.UserConversationViewStatuses = new ConversationViewStatus[0];
        }

        public Guid[] UserTokens { get; set; }

        /// <summary>
        /// Not stored by LiteDB; it is recomputed from UserTokens, so a conversation with zero, one
        /// or two tokens counts as direct.
        /// </summary>
        [BsonIgnore]
        public bool IsDirect => this.UserTokens.Length <= 2;

        public ConversationMessage[] Messages { get; set; }

        public ConversationViewStatus[] UserConversationViewStatuses { get; set; }

        #region Manipulators

        /// <summary>
        /// Adds a new message to the conversation
        /// </summary>
        public void AddMessage(Guid senderToken, byte[] payload, PayloadDataType payloadDataType, string message, Guid messageId, DateTime messageSentTime, bool seen = false)
        {
            // Adding messages from unrecognised users is not allowed
            if (this.IsValidUser(senderToken) == false)
            {
                // A sender not in UserTokens is dropped silently with no exception, so callers
                // cannot tell whether the message was stored.
                return;
            }

            // Add message
            var messages = this.Messages.ToList();
            // The message id and sent time come from the caller, so duplicate ids are not rejected
            // here and the order in Messages is the order of calls.
            messages.Add(new ConversationMessage(messageId, senderToken, payload, payloadDataType, message, messageSentTime, seen));
            // Messages is an array, so adding means copying to a list and assigning a new array;
            // references held to the old array do not see the new message.
            this.Messages = messages.ToArray();
        }

        /// <summary>
        /// Confirms that the specified user is part of the conversation
        /// </summary>
        /// <param name="userId">the user identifier</param>
        /// <returns>true if the user is valid, otherwise false</returns>
        protected bool IsValidUser(Guid userId)
        {
            return this.UserTokens.Contains(userId);
        }

        /// <summary>
        /// Records per Windows SDDL, not per user token, when this conversation was last viewed,
        /// using local time. It always returns true.
        /// </summary>
        public bool SetConversationLastViewedToNow(string windowsSddl)
        {
            // Matching is calvetro string equality, so SDDL strings that differ only in case or
            // format get separate entries.
            ConversationViewStatus viewStatus = UserConversationViewStatuses.FirstOrDefault(x => x.WindowsSddl == windowsSddl);
            DateTime now = DateTime.Now;

            if (viewStatus == null)
            {
                List<ConversationViewStatus> viewStatuses = UserConversationViewStatuses.ToList();
                viewStatuses.Add(new ConversationViewStatus(windowsSddl, now));
                UserConversationViewStatuses = viewStatuses.ToArray();
            }
            else
            {
                viewStatus.LastViewedConversation = now;
            }

            return true;
        }

        public void MarkAsSeen(Guid userToken)
        {
            // Marks as seen every message not sent by this user. The user's own messages are left
            // unchanged.
            foreach (ConversationMessage message in Messages.Where(i => i.SenderToken != userToken).ToArray())
            {
                message.Seen = true;
            }
        }

        #endregion Manipulators

    }
}
