/*
 * Serializable request pairing one schedule item id with the CostScheduleItemType enum value to
 * set.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using Enums;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemItemTypesRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public CostScheduleItemType ItemType { get; set; }
    }
}
