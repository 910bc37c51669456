/*
 * Sends the same five contact properties with the same field numbers, 1 to 5, as
 * RegisterUserDetailsConnectedDto, but as flat members of the request rather than in a nested DTO.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Updates the messaging contact details of a user.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateUserDetailsRequest : IRequest
    {
        /// <summary>
        /// Identifies whose details change; it reads as Guid.Empty when absent.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid UserTokenId { get; set; }

        /// <summary>
        /// Strings have no initializer, so any that is not sent is null.
        /// </summary>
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
        /// Reads as false when it is not sent.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public bool EnableOfflineMessages { get; set; }
    }
}
