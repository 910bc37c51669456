/*
 * Holds one managed-define search hit in direct-cost estimates. It carries the cost schedule
 * item's Guid and line number, the define name, the Content text and a Field enum value, and is
 * tagged for protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesManagedDefinesSearchResultDto
    {
        /// <summary>
        /// Tags 1 to 5 are the wire layout, so renumbering or reusing one breaks exchange with
        /// peers that use the old numbers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int CostScheduleLineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public DirectCostEstimateManagedDefinesSearchResultField Field { get; set; }
    }
}
