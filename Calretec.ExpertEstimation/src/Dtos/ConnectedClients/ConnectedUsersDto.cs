using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// The users known to the server, each with its connected instances.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConnectedUsersDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<ConnectedUserForMessagingDto> KnownUsers { get; set; } = new List<ConnectedUserForMessagingDto>();
    }
}
