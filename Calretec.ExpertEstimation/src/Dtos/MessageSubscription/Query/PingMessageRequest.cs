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
    /// Carries a ping from the server, so a subscriber can tell the connection is alive.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PingMessageRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public PingMessage Message { get; set; }
    }
}
