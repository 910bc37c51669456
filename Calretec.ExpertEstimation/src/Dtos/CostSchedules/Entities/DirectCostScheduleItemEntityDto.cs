/*
 * Adds to the shared schedule item fields what only direct items carry: a matrix item identifier,
 * an optional provisional sum with its line and read-only flags, a hidden flag and zero-sell text.
 * It is itself a protobuf base type, with one further subtype under include tag 1.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Entities
{
    [ProtoContract]
    [ProtoInclude(1, typeof(DataRelayDirectCostScheduleItemDto))]
    [DataContract]
    public class DirectCostScheduleItemEntityDto : CostScheduleItemEntityDto
    {
        [ProtoMember(1001)]
        [DataMember]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        [ProtoMember(1002)]
        [DataMember]
        public decimal? ProvisionalSum { get; set; }

        [ProtoMember(1003)]
        [DataMember]
        public bool IsProvisionalLine { get; set; }

        [ProtoMember(1004)]
        [DataMember]
        public bool IsProvisionalSumReadOnly { get; set; }

        [ProtoMember(1005)]
        [DataMember]
        public bool IsHidden { get; set; }

        [ProtoMember(1006)]
        [DataMember]
        public string ZeroSellText { get; set; }
    }
}
