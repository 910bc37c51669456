/*
 * Carries a connected user's changed details, keyed by user id, without project scope. Display
 * name, email address and phone number are optional strings under protobuf tags 2 to 4.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Conversation
{
    [DataContract]
    [ProtoContract]
    public sealed class ConnectedUserDetailsChangedMessage : Message
    {
        /// <summary>
        /// Identifies which connected user the other fields describe.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid UserId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string DisplayName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string EmailAddress { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string PhoneNumber { get; set; }
    }
}
