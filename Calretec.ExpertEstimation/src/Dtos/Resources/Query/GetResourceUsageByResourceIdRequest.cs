/*
 * Request carrying the ids of the resources whose usage is wanted.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceUsageByResourceIdRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Empty by default. OverwriteList replaces it with the received ids.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public List<Guid> ResourceIds { get; set; } = new List<Guid>();
    }
}
