using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription
{
    /// <summary>
    /// A client connected to the server: its id, machine and user.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConnectedClientDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Machine { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string UserName { get; set; }
    }
}
