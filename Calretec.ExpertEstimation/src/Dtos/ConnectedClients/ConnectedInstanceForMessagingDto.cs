using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// One running client instance of a user and the project it has open; ProjectId is null when no
    /// project is open.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConnectedInstanceForMessagingDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid? ProjectId { get; set; }
    }
}
