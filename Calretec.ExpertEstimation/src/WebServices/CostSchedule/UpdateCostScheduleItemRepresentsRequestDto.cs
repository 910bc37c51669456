/*
 * Request that sets the EstimateRepresents enum value of the item with the given Id, tagged for
 * protobuf-net by field number and for data contract serialization.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CostSchedule
{
    [ProtoContract]
    [DataContract]
    public class UpdateCostScheduleItemRepresentsRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }
    }
}
