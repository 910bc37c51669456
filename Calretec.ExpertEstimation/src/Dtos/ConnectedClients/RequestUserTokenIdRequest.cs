using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Asks the server for the user token id of a Windows user. The server answers Guid.Empty when
    /// ServerTokenId is not its own.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RequestUserTokenIdRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ServerTokenId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Username { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string WindowsUserSddl { get; set; }
    }
}
