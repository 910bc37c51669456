/*
 * Holds the contact details a user sends when registering for messaging; protobuf-net keys each
 * property by its field number, 1 to 5, and DataContractSerializer keys it by its name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// The contact details a user registers or updates for messaging.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RegisterUserDetailsConnectedDto
    {
        /// <summary>
        /// A Guid value type, so an unset id arrives as Guid.Empty, not null.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string DisplayName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string EmailAddress { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// A bool that is left unset reads as false.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public bool EnableOfflineMessages { get; set; }
    }
}
