using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.WebServices.Messages;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription.Query
{
    /// <summary>
    /// Registers a client for messages. The server stores the caller's callback channel with these user
    /// and machine details.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RegisterClientRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public string UserName { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string MachineName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public List<string> MachineInformation { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(4)]
        public Guid UserId { get; set; }
    }
}
