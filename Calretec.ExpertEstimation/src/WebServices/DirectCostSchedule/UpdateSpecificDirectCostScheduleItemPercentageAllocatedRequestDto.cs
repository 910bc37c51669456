/*
 * Request to set an allocated percentage. Id and DirectId together pick the pair of items, and the
 * percentage is nullable, so a request may carry no value.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid     Id                 { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public Guid     DirectId           { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public decimal? PercentageAllocated { get; set; }
}
