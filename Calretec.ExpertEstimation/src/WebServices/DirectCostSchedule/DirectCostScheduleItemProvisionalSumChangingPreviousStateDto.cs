/*
 * Snapshot of an item's provisional sum, resource and hidden flag from before a provisional-sum
 * update, with the earlier quantity state nested inside it. It is the previous-state element of
 * the provisional sums update response.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemProvisionalSumChangingPreviousStateDto : PreviousStateDtoBase
{
	[ProtoMember(1)]
	[DataMember]
	public decimal?       ProvisionalSum       { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public Guid?          ResourceId           { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public bool           IsHidden             { get; set; }
	[ProtoMember(4)]
	[DataMember]
	public CostScheduleItemQuantityChangingPreviousStateDto QuantityState { get; set; }
}
