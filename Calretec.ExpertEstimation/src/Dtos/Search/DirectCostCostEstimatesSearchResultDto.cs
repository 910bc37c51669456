/*
 * Holds one direct-cost estimate search hit, located at two levels. The schedule item and the
 * estimate line are each given by a Guid and by a line number, followed by the Content text and a
 * Field enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesSearchResultDto
    {
        /// <summary>
        /// The Guids identify the item and line. The int line numbers beside them, at tags 3 and 4,
        /// carry the line positions in the same record.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateLineId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int CostScheduleLineNumber { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int CostEstimateLineNumber { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public DirectCostCostEstimateSearchResultField Field { get; set; }
    }
}
