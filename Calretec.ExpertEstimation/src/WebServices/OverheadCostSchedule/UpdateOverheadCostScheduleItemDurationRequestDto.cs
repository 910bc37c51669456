/*
 * Sets the duration of the overhead cost schedule item with the given Id; a null Duration is
 * allowed.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateOverheadCostScheduleItemDurationRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public decimal? Duration { get; set; }
    }
}
