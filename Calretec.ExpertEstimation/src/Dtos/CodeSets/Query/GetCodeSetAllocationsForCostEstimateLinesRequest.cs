/*
 * Requests code-set allocations within one project, filtered by the IsDirect flag and by sets of
 * schedule item, resource and group-resource ids. The HashSets hold each id at most once, and
 * every collection starts empty, so a new instance never carries null filters.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCodeSetAllocationsForCostEstimateLinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool IsDirect { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public HashSet<Guid> ScheduleItemIds { get; set; } = new HashSet<Guid>();

        [ProtoMember(4)]
        [DataMember]
        public HashSet<Guid> ResourceIds { get; set; } = new HashSet<Guid>();

        [ProtoMember(5)]
        [DataMember]
        public HashSet<Guid> GroupResourceIds { get; set; } = new HashSet<Guid>();

        /// <summary>
        /// Maps each matrix id to the array of template ids requested under it.
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public Dictionary<Guid, Guid[]> MatrixTemplatesByMatrixId { get; set; } = new Dictionary<Guid, Guid[]>();
    }
}
