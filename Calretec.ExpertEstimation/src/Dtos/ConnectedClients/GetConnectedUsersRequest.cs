using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Asks for the known users and their connected instances. The requesting user is left out unless
    /// IncludeRequestingUser is set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetConnectedUsersRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public bool IncludeRequestingUser { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid ClientTokenId { get; set; }
    }
}
