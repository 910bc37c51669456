/*
 * Stores a chat user's identity, contact details and online state, plus the conversation ids for
 * which an offline email was sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteDB;
using Calretec.ExpertEstimation.Extensions;
using Storage.Models;

namespace Calretec.ExpertEstimation.Domain.ConversationEntities
{
    public class User : StorageEntity
    {
        /// <summary>
        /// Starts as an empty list, so Contains, Add and Clear below work without a null test
        /// unless someone assigns null.
        /// </summary>
        public List<Guid> OfflineEmailMessagesSentConversationIds { get; set; } = new();

        /// <summary>
        /// Private, so outside code must use the other constructor; that one chains here, and the
        /// list initializer has already run.
        /// </summary>
        private User()
        {
        }

        public User(Guid userId, string userName, string windowsUserSddl, string displayName, DateTime? lastOnline = null) : this()
        {
            this.Id = userId;
            this.UserName = userName;
            this.DisplayName = displayName;
            this.WindowsUserSddl = windowsUserSddl;
            this.LastOnline = lastOnline;
        }

        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public string WindowsUserSddl { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? LastOnline { get; set; }

        public bool IsOnline { get; set; }

        public bool EnableOfflineMessages { get; set; }

        public void SetUserDetails(string displayName, string emailAddress, string phoneNumber, bool enableOfflineMessages)
        {
            // A display name that IsNotNullOrWhiteSpace rejects is replaced by UserName, so an
            // empty entry falls back to the login name.
            DisplayName = displayName.IsNotNullOrWhiteSpace() ? displayName : UserName;
            EmailAddress = emailAddress;
            PhoneNumber = phoneNumber;
            EnableOfflineMessages = enableOfflineMessages;
        }

        public void SetOnlineStatus(bool online)
        {
            IsOnline = online;
            // Updated whether the user goes online or offline, using local time.
            LastOnline = DateTime.Now;
        }

        /// <summary>
        /// Acts as a set: returns true and records the id only the first time; a repeat returns
        /// false and changes nothing.
        /// </summary>
        public bool AddOfflineEmailMessageConversationId(Guid conversationId)
        {
            if (OfflineEmailMessagesSentConversationIds.Contains(conversationId))
            {
                return false;
            }

            OfflineEmailMessagesSentConversationIds.Add(conversationId);
            return true;
        }

        public void ClearOfflineMessageConversationIds()
        {
            // After clearing, the next call to AddOfflineEmailMessageConversationId returns true
            // again for any id.
            OfflineEmailMessagesSentConversationIds.Clear();
        }
    }
}
