using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Asks for the direct conversation between two users, creating it when there is none.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetOrCreateDirectConversationRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid CurrentUserId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid ConnectedUserId { get; set; }
    }
}
