/*
 * Snapshot DTOs for a cost schedule item, both derived from PreviousStateDtoBase. One holds
 * quantity, unit, resource, duration and anticipated value. The other holds a formula and unit
 * plus a nested quantity snapshot.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CostSchedule
{
    [ProtoContract]
    [DataContract]
    public class CostScheduleItemQuantityChangingPreviousStateDto : PreviousStateDtoBase
    {
        /// <summary>
        /// Nullable decimals keep null apart from zero. protobuf-net omits null fields, which then
        /// arrive as null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public decimal? Quantity { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public decimal? EstimatedQuantity { get; set; }
        [ProtoMember(3)]
        [DataMember]
        public string Unit { get; set; }
        [ProtoMember(4)]
        [DataMember]
        public Guid? ResourceId { get; set; }
        /// <summary>
        /// Non-nullable enums here always carry a value, defaulting to their zero member when
        /// unset.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }
        [ProtoMember(6)]
        [DataMember]
        public decimal? Duration { get; set; }
        [ProtoMember(7)]
        [DataMember]
        public decimal? AnticipatedValue { get; set; }
        [ProtoMember(8)]
        [DataMember]
        public AnticipatedValueType AnticipatedValueType { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class CostScheduleItemFormulaChangingPreviousStateDto : PreviousStateDtoBase
    {
        [ProtoMember(1)]
        [DataMember]
        public string Formula { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public string Unit { get; set; }
        /// <summary>
        /// The nested snapshot is written as an embedded protobuf message. It may be null, in which
        /// case no field is sent.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public CostScheduleItemQuantityChangingPreviousStateDto CostScheduleItemQuantityChangingPreviousState { get; set; }
    }

}
