/*
 * Holds one group-resource cost estimate search hit. It carries the group resource's Guid and
 * name, the estimate line's Guid and number, the Content text and a Field enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimatesSearchResultDto
    {
        /// <summary>
        /// The numbering mixes Guids and text: tag 2 is the line Guid, while tag 3 is the resource
        /// name.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid GroupResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateLineId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string GroupResourceName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int CostEstimateLineNumber { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public GroupResourceCostEstimateSearchResultField Field { get; set; }
    }
}
