/*
 * Batch of quantity updates for direct cost schedule items. It reuses UpdateQuantityRequestDto
 * from the Shared namespace instead of a type specific to direct schedules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleQuantityRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<Shared.UpdateQuantityRequestDto> UpdateQuantityRequests { get; set; } = new List<Shared.UpdateQuantityRequestDto>();
}
