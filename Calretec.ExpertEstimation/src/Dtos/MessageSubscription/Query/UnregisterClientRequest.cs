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
    /// Removes a registered client. An unknown client id is ignored.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UnregisterClientRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }
    }
}
