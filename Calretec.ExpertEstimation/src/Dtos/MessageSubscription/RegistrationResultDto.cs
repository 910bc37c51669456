using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription
{
    /// <summary>
    /// The id and token a client was registered with, and the token id of the server it registered on.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RegistrationResultDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Token { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid ServerTokenId { get; set; }
    }
}
