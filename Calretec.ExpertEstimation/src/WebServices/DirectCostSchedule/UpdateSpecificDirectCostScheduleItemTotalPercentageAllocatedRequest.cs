/*
 * Batch of item-level total percentage-allocated update DTOs for specific direct cost schedule
 * items. The list starts empty, so a request with no entries still holds a non-null collection
 * under protobuf tag 1.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequestDto> TotalPercentageAllocatedRequests { get; set; } =
        new List<UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequestDto>();
}
