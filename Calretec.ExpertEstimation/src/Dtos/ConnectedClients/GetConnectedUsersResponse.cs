/*
 * Returns the known users, wrapped in a ConnectedUsersDto, together with the error and info
 * message lists from ResponseBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// The known users and their connected instances.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetConnectedUsersResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it is null until set. The list of users lives inside
        /// ConnectedUsersDto.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ConnectedUsersDto ConnectedUsers { get; set; }

        /// <summary>
        /// Both message lists start empty, so messages can be added without a null check. They take
        /// the same tags 1000 and 1001 as the other responses.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
