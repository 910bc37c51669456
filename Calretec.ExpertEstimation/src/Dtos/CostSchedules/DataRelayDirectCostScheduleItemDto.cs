/*
 * Extends the direct item entity for data relay transfer by adding a resource name, an estimated
 * rate and total, and a summation flag.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class DataRelayDirectCostScheduleItemDto : DirectCostScheduleItemEntityDto
    {
        /// <summary>
        /// protobuf-net scopes tags to each type in a hierarchy, so tags 1–4 here need not avoid
        /// those of the base entity.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string ResourceName { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal? EstimatedRate { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal? EstimatedTotal { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool IsSummationFormula { get; set; }
    }
}
