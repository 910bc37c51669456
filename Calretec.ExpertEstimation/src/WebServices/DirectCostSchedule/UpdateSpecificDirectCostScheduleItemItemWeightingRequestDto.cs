/*
 * Request to set an item's weighting from the CostScheduleItemWeighting enum, which crosses the
 * wire as its numeric value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid                   Id         { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public CostScheduleItemWeighting ItemWeighting { get; set; }
}
