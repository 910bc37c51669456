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
    /// Carries a batch of messages from the server to one subscriber, in the order they were sent.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReceiveMessageRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Message[] Messages { get; set; }
    }
}
