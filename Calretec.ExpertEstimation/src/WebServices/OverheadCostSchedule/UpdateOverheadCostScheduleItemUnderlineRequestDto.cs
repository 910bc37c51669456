/*
 * Turns underline on or off for the overhead cost schedule item with the given Id.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateOverheadCostScheduleItemUnderlineRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public bool Underline { get; set; }
    }
}
