/*
 * Holds one overhead cost estimate search hit. The schedule item and the estimate line are each
 * located by a Guid and by an int line number, followed by the Content text and a Field enum
 * value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostCostEstimatesSearchResultDto
    {
        /// <summary>
        /// The Guids sit at tags 1 and 2 and their line numbers at tags 3 and 4, so an item and its
        /// line number are not adjacent in tag order.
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
        public OverheadCostCostEstimateSearchResultField Field { get; set; }
    }
}
