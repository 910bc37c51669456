/*
 * Identifies one overhead cost schedule item by Id and gives its new anticipated value, which may
 * be null, together with the AnticipatedValueType that goes with it.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public decimal? AnticipatedValue { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public AnticipatedValueType AnticipatedValueType { get; set; }
    }
}
