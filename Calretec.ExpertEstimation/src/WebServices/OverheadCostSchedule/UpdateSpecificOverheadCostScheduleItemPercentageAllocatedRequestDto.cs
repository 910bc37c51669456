/*
 * Sets the percentage of specific item Id that is allocated to direct item DirectId;
 * PercentageAllocated is nullable, so the request can carry no percentage.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid DirectId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public decimal? PercentageAllocated { get; set; }
    }
}
