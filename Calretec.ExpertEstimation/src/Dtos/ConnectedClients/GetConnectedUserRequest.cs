using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Asks for one known user by user token id.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetConnectedUserRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ConnectedUserId { get; set; }
    }
}
