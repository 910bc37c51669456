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
    /// Subscribes a client to the messages of the projects linked to its open project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SubscribeToLinkedProjectsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public LinkedProjectsDto LinkedProjectIds { get; set; }
    }
}
