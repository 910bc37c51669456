/*
 * Pairs a cost estimate with a flag telling whether ineligible estimate lines exist, serialized as
 * protobuf fields 1 and 2.
 */
using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract, DataContract]
    public class OriginalCostEstimateOfProratedUpdate
    {
        [ProtoMember(1), DataMember]
        public CostEstimateOfProratedUpdate CostEstimate { get; set; }
        [ProtoMember(2), DataMember]
        public bool IneligibleCostEstimateLinesExist { get; set; }
    }

}
