/*
 * Serializable request pairing one schedule item id with an estimated quantity; the quantity is a
 * nullable decimal, so it may be absent.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? EstimatedQuantity { get; set; }
    }
}
