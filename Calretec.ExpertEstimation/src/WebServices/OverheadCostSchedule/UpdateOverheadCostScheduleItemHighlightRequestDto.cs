/*
 * Assigns a SerializableColor as the highlight of the overhead cost schedule item identified by
 * Id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class UpdateOverheadCostScheduleItemHighlightRequestDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public SerializableColor Highlight { get; set; }
    }
}
