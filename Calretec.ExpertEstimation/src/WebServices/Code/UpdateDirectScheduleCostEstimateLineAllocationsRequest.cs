/*
 * Request holding a list of UpdateScheduleEstimateLineCodeAllocationRequestDto entries under tag
 * 1. UpdateOverheadScheduleCostEstimateLineAllocationsRequest uses the same entry type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleCostEstimateLineAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateScheduleEstimateLineCodeAllocationRequestDto>
            UpdateDirectScheduleCostEstimateLineAllocationsRequests { get; set; } = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
    }
}
