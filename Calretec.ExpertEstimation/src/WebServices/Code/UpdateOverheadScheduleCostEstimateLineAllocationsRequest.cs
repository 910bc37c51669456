/*
 * Request holding a list of UpdateScheduleEstimateLineCodeAllocationRequestDto entries under tag
 * 1. This is the same entry type the direct-schedule allocation request uses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadScheduleCostEstimateLineAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateScheduleEstimateLineCodeAllocationRequestDto>
            UpdateOverheadScheduleCostEstimateLineAllocationsRequests { get; set; } = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
    }
}
