/*
 * Sets the total percentage allocated for the specific item with the given Id; the value is
 * nullable, so it may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public decimal? TotalPercentageAllocated { get; set; }
    }
}
