/*
 * Serializable request pairing one schedule item id with its new unit string.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemUnitsRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Unit { get; set; }
    }
}
