/*
 * Request to set an item's resource; both the project id and the resource id are nullable, so
 * either can be sent empty.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemResourcesRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid  Id         { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public Guid? ProjectId  { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public Guid? ResourceId { get; set; }
}
