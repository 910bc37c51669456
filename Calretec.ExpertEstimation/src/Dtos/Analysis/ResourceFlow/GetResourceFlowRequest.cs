/*
 * Request for resource flow results for the listed resource ids. The list starts empty rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow
{
    [ProtoContract]
    [DataContract]
    public class GetResourceFlowRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ResourceIds { get; set; } = new List<Guid>();
    }
}
