/*
 * A request, under DataContract and protobuf-net, that names one conversation by a single Guid.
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
    /// Asks for one conversation by id.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetConversationRequest : IRequest
    {
        /// <summary>
        /// A Guid cannot be null, so an unset id arrives as Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ConversationId { get; set; }
    }
}
