/*
 * Changes the DurationPeriodLength of one item by Id; protobuf-net writes the enum as its integer
 * value, so renumbering the enum's members changes what is sent.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateOverheadCostScheduleItemDurationTypeRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public DurationPeriodLength DurationType { get; set; }
    }
}
