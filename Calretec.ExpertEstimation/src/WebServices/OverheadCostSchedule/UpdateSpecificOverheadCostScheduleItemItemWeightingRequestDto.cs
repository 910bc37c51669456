/*
 * Sets the CostScheduleItemWeighting of the specific overhead cost schedule item with the given
 * Id; the enum is encoded as its integer value.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public CostScheduleItemWeighting ItemWeighting { get; set; }
    }
}
