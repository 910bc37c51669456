/*
 * Describes one user for messaging, with contact details, online state and offline-message
 * settings, under both DataContract and protobuf-net tags 1 to 10. UserInstances ties the user to
 * its running client instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// A user known to the server for messaging, with the client instances it is connected from.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConnectedUserForMessagingDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Username { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Nullable, so a user with no recorded time carries null rather than a default date.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public DateTime? LastOnline { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public bool IsOnline { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string EmailAddress { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string PhoneNumber { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public bool EnableOfflineMessages { get; set; }

        /// <summary>
        /// This array has no initializer, unlike UserInstances, so it stays null unless it is set
        /// or decoded.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public Guid[] OfflineEmailMessagesSentConversationIds { get; set; }

        /// <summary>
        /// Starts as an empty list, so a user with no connected instances has an empty list rather
        /// than null. OverwriteList is not set here, unlike on other lists in these DTOs.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public List<ConnectedInstanceForMessagingDto> UserInstances { get; set; } = new List<ConnectedInstanceForMessagingDto>();
    }
}
