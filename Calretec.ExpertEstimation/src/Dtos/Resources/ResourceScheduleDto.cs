/*
 * Wraps the full list of resource DTOs that make up a resource schedule.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceScheduleDto
{
    [ProtoMember(1)]
    [DataMember]
    public List<WebServices.Resource.ResourceDto> Resources { get; set; } = new();
}
