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
    /// Ends a client's subscription to the messages of its open project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UnsubscribeForProjectMessagesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }
    }
}
