/*
 * Holds one managed-define search hit in group-resource cost estimates. It holds ResourceId and
 * CostEstimateId as Guids, the define name, the Content text and a Field enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimatesManagedDefinesSearchResultDto
    {
        /// <summary>
        /// The resource Guid here is named ResourceId, while the sibling group-resource results
        /// name it GroupResourceId.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public GroupResourceCostEstimateManagedDefinesSearchResultField Field { get; set; }
    }
}
