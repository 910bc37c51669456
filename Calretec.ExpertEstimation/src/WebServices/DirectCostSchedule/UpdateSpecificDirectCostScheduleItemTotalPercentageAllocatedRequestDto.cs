/*
 * Request to set one item's total percentage allocated; the value is nullable, so a request may
 * carry no percentage.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid     Id                   { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public decimal? TotalPercentageAllocated { get; set; }
}
