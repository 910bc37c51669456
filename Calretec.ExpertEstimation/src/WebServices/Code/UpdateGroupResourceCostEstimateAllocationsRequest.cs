/*
 * Request holding a list of UpdateResourceEstimateLineCodeAllocationRequestDto entries under tag
 * 1. The list starts empty, so protobuf-net appends received items to an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateGroupResourceCostEstimateAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateResourceEstimateLineCodeAllocationRequestDto> UpdateResourceCostEstimateLineCodeAllocationRequests { get; set; } = new List<UpdateResourceEstimateLineCodeAllocationRequestDto>();
    }
}
