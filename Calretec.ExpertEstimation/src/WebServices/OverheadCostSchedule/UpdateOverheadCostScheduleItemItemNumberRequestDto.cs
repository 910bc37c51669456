/*
 * Serializable request pairing one schedule item id with its new item number, held as a string.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemItemNumberRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ItemNumber { get; set; }
    }
}
