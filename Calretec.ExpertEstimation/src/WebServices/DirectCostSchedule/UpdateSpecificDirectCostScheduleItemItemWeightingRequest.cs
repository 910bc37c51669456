/*
 * Batch of item-level item weighting update DTOs for specific direct cost schedule items. The list
 * starts empty, so a request with no entries still holds a non-null collection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemItemWeightingRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> ItemWeightingRequests { get; set; } =
        new List<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto>();
}
