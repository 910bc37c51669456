/*
 * Request to set an item's estimated quantity; the value is nullable, so a request may carry no
 * quantity at all.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemEstimatedQuantityRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid     Id                { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public decimal? EstimatedQuantity { get; set; }
}
