/*
 * Requests that each change one property of a direct cost schedule item addressed by Id:
 * underline, italics, bold, a preceding page break, duration type, duration, or anticipated value
 * with its type. Every class puts Id at field 1 and the new value at field 2 onward.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemUnderlineRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// false is the protobuf default and is not written, so the receiver sees false either way.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool Underline { get; set; }
    }


    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemItalicsRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public bool Italics { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemBoldRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public bool Bold { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemPageBreakRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// Like the other boolean flags here, false is omitted on the protobuf wire and read back
        /// as false.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool HasPreceedingPageBreak { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemDurationTypeRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// An unset enum arrives as its zero member.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemDurationRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// Nullable, so a request can send null as the new duration, distinct from zero.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal? Duration { get; set; }
    }


    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemAnticipatedValueRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// The value and AnticipatedValueType travel in the same message, at fields 2 and 3.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal? AnticipatedValue { get; set; }
        [ProtoMember(3)]
        [DataMember]
        public AnticipatedValueType AnticipatedValueType { get; set; }
    }
}
