/*
 * Serializable request pairing one schedule item id with new formula text and a flag for whether
 * prorata is applied to the change.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemFormulaRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Formula { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool ApplyProrata { get; set; }
    }
}
