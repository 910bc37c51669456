/*
 * Serializable request for one schedule item id, with nullable project and resource ids, so either
 * may be sent empty.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemResourcesRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid? ProjectId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid? ResourceId { get; set; }
    }
}
