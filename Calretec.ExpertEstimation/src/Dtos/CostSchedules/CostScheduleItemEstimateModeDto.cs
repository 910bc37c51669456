/*
 * Pairs an integer item id with the cost estimate calculation mode for that item, serialized under
 * protobuf tags 1 and 2.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class CostScheduleItemEstimateModeDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int ItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public CostEstimateCalculationMode EstimateMode { get; set; }
    }
}
