/*
 * Snapshots a user's identity, contact and presence details into a fact that implements IFact
 * directly, so unlike the project facts it carries no project id.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ConnectedUsers
{
    public class ConnectedUserDetailsUpdated : IFact
    {
        public ConnectedUserDetailsUpdated(User updatedUser)
        {
            // Each value is copied at construction, so later edits to the User do not reach this
            // fact; a null updatedUser throws NullReferenceException here.
            UserId = updatedUser.Id;
            UserName = updatedUser.UserName;
            DisplayName = updatedUser.DisplayName;
            EmailAddress = updatedUser.EmailAddress;
            PhoneNumber = updatedUser.PhoneNumber;
            LastOnline = updatedUser.LastOnline;
            IsOnline = updatedUser.IsOnline;
            EnableOfflineMessages = updatedUser.EnableOfflineMessages;
        }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsOnline { get; set; }
        public DateTime? LastOnline { get; set; }
        public bool EnableOfflineMessages { get; set; }
    }
}
